/*
 * Defines the callback that opens a link by numeric ID and the start handler for WEBLINK tags that
 * calls it. On navigation the handler parses the ID argument as an integer before calling the
 * callback.
 */
namespace Ellemex.Framework.Wpf.UI
{
    using Ellemex.Framework.UXLibrary.Helper.Bbcode;

    /// <summary>
    /// Opens asynchronously a BBCode link.
    /// </summary>
    /// <param name="id">The link ID.</param>
    internal delegate void WeblinkAsyncOpen(int id);

    /// <summary>
    /// Bbcode WEBLINK tag
    /// </summary>
    internal class WeblinkStartHandler : AbstractLinkStartHandler
    {
        private WeblinkAsyncOpen open;

        public WeblinkStartHandler(BbcodeBuffer inputStream, WeblinkAsyncOpen open)
            : base(inputStream, new string[] { "WEBLINK" }, new string[] { "ID" })
        {
            this.open = open;
        }

        protected override void OnRequestNavigate()
        {
            int id;
            // A non-integer ID such as "abc" throws BbcodeException without calling the callback;
            // "42" calls open(42).
            if (!int.TryParse(this.GetArg("ID", true), out id))
            {
                throw new BbcodeException("Weblink ID must be an integer");
            }

            this.open(id);
        }
    }
}
