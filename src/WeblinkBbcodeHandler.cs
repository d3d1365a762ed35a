/*
 * Builds the mixed-content BBCode handler for a WEBLINK tag, using WeblinkStartHandler for its
 * start tag.
 */
namespace Ellemex.Framework.Wpf.UI
{
    using Ellemex.Framework.UXLibrary.Helper.Bbcode;

    internal class WeblinkBbcodeHandler : HandlerWithMixedContent
    {
        public WeblinkBbcodeHandler(BbcodeBuffer inputStream, WeblinkAsyncOpen open)
            : base(inputStream, new WeblinkStartHandler(inputStream, open))
        {
        }
    }
}
