/*
 * Tests the WEBLINK tag: a handler is built from a factory holding a recording callback, then
 * navigated as a click would; an integer ID must reach the callback, and a non-integer one must
 * throw BbcodeException.
 */
namespace Ellemex.Framework.Wpf.UI.Tests
{
    using Ellemex.Framework.UXLibrary.Helper.Bbcode;
    using Xunit;

    /// <summary>
    /// The WEBLINK tag, through the factory that <see cref="AppStartHook"/> registers.
    /// </summary>
    public class WeblinkTests
    {
        [Fact]
        public void NavigatingOpensTheLinkWithItsId()
        {
            // Stays 0 unless the callback runs, so the assertion fails if nothing opens.
            int opened = 0;
            this.Navigate("[WEBLINK ID=7]Get it[/WEBLINK]", id => opened = id);
            Assert.Equal(7, opened);
        }

        [Fact]
        public void NavigatingWithANonIntegerIdThrows()
        {
            Assert.Throws<BbcodeException>(() => this.Navigate("[WEBLINK ID=abc]Get it[/WEBLINK]", id => Assert.Fail("opened " + id)));
        }

        private void Navigate(string text, WeblinkAsyncOpen open)
        {
            // Only the start tag is read and CreateInline is never called, so no Hyperlink is
            // built.
            var handler = (HandlerWithMixedContent)new WeblinkFactory(open).Create(new BbcodeBuffer(text));
            ((AbstractLinkStartHandler)handler.StartHandler).Navigate();
        }
    }
}
