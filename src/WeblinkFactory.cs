/*
 * Creates a WeblinkBbcodeHandler for each BBCode buffer, handing each the same open callback;
 * AppStartHook registers it as the default handler.
 */
namespace Ellemex.Framework.Wpf.UI
{
    using Ellemex.Framework.UXLibrary.Helper.Bbcode;

    internal class WeblinkFactory : ITagHandlerFactory
    {
        private WeblinkAsyncOpen open;

        public WeblinkFactory(WeblinkAsyncOpen open)
        {
            this.open = open;
        }

        public ITagHandler Create(BbcodeBuffer inputStream)
        {
            return new WeblinkBbcodeHandler(inputStream, this.open);
        }
    }
}
