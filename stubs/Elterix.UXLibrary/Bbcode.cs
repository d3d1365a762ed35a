// Stand-in for the host framework's BBCode renderer: only the members that Elterix.Wpf.UI calls.
namespace Ellemex.Framework.UXLibrary.Helper.Bbcode
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Documents;

    /// <summary>
    /// Makes the handler of a tag.
    /// </summary>
    public interface ITagHandlerFactory
    {
        /// <summary>
        /// Creates the handler of the tag at the buffer's position.
        /// </summary>
        /// <param name="inputStream">The buffer.</param>
        /// <returns>The handler.</returns>
        ITagHandler Create(BbcodeBuffer inputStream);
    }

    /// <summary>
    /// Handles one tag.
    /// </summary>
    public interface ITagHandler
    {
        /// <summary>
        /// Creates the inline that shows the tag.
        /// </summary>
        /// <returns>The inline.</returns>
        Inline CreateInline();
    }

    /// <summary>
    /// Renders BBCode: [B], [LINEBREAK], and other tags through the default handler.
    /// </summary>
    public static class Bbcode
    {
        /// <summary>
        /// Reads text and tags up to the end or a closing tag, which it consumes.
        /// </summary>
        /// <param name="inputStream">The buffer.</param>
        /// <param name="inlines">Where the rendered content goes.</param>
        internal static void ReadContent(BbcodeBuffer inputStream, InlineCollection inlines)
        {
            while (true)
            {
                string text = inputStream.ReadText();
                if (text.Length > 0)
                {
                    inlines.Add(new Run(text));
                }

                string tag = inputStream.PeekTag();
                if (null == tag)
                {
                    return;
                }

                if (tag.StartsWith("/", StringComparison.Ordinal))
                {
                    inputStream.ReadTag();
                    return;
                }

                if (tag == "LINEBREAK")
                {
                    inputStream.ReadTag();
                    inlines.Add(new LineBreak());
                }
                else if (tag == "B")
                {
                    inputStream.ReadTag();
                    var bold = new Bold();
                    ReadContent(inputStream, bold.Inlines);
                    inlines.Add(bold);
                }
                else if (null != TagHandlers.DefaultHandler)
                {
                    inlines.Add(TagHandlers.DefaultHandler.Create(inputStream).CreateInline());
                }
                else
                {
                    throw new BbcodeException("No handler for the tag [" + tag + "]");
                }
            }
        }

        /// <summary>
        /// The registered tag handlers.
        /// </summary>
        public static class TagHandlers
        {
            /// <summary>
            /// Gets the factory for the tags without a handler of their own.
            /// </summary>
            internal static ITagHandlerFactory DefaultHandler { get; private set; }

            /// <summary>
            /// Registers the factory for the tags without a handler of their own.
            /// </summary>
            /// <param name="factory">The factory.</param>
            public static void RegisterDefaultHandler(ITagHandlerFactory factory)
            {
                DefaultHandler = factory;
            }
        }
    }

    /// <summary>
    /// The BBCode text being read.
    /// </summary>
    public class BbcodeBuffer
    {
        /// <summary>
        /// The text.
        /// </summary>
        private readonly string text;

        /// <summary>
        /// Where reading goes on.
        /// </summary>
        private int position;

        /// <summary>
        /// Initializes a new instance of the <see cref="BbcodeBuffer"/> class.
        /// </summary>
        /// <param name="text">The BBCode text.</param>
        public BbcodeBuffer(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Reads the plain text up to the next tag or the end.
        /// </summary>
        /// <returns>The text, maybe empty.</returns>
        public string ReadText()
        {
            int start = this.position;
            int tagStart = this.text.IndexOf('[', start);
            this.position = tagStart < 0 ? this.text.Length : tagStart;
            return this.text.Substring(start, this.position - start);
        }

        /// <summary>
        /// Gets what stands between the brackets of the tag at the position.
        /// </summary>
        /// <returns>The tag, or null at the end.</returns>
        public string PeekTag()
        {
            if (this.position >= this.text.Length)
            {
                return null;
            }

            int tagEnd = this.text.IndexOf(']', this.position);
            if (tagEnd < 0)
            {
                throw new BbcodeException("Unclosed tag: " + this.text.Substring(this.position));
            }

            return this.text.Substring(this.position + 1, tagEnd - this.position - 1);
        }

        /// <summary>
        /// Reads the tag at the position.
        /// </summary>
        /// <returns>What stands between its brackets.</returns>
        public string ReadTag()
        {
            string tag = this.PeekTag();
            this.position += tag.Length + 2;
            return tag;
        }
    }

    /// <summary>
    /// Handles a tag with text and tags up to its closing tag.
    /// </summary>
    public class HandlerWithMixedContent : ITagHandler
    {
        /// <summary>
        /// The buffer.
        /// </summary>
        private readonly BbcodeBuffer inputStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="HandlerWithMixedContent"/> class.
        /// </summary>
        /// <param name="inputStream">The buffer, after the start tag.</param>
        /// <param name="startHandler">The handler of the start tag, whose inline holds the content.</param>
        public HandlerWithMixedContent(BbcodeBuffer inputStream, ITagHandler startHandler)
        {
            this.inputStream = inputStream;
            this.StartHandler = startHandler;
        }

        /// <summary>
        /// Gets the handler of the start tag.
        /// </summary>
        public ITagHandler StartHandler { get; private set; }

        /// <inheritdoc/>
        public Inline CreateInline()
        {
            var span = (Span)this.StartHandler.CreateInline();
            Bbcode.ReadContent(this.inputStream, span.Inlines);
            return span;
        }
    }

    /// <summary>
    /// Reads the start tag of a link; a click on the link navigates.
    /// </summary>
    public abstract class AbstractLinkStartHandler : ITagHandler
    {
        /// <summary>
        /// The arguments of the start tag.
        /// </summary>
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractLinkStartHandler"/> class
        /// and reads the start tag.
        /// </summary>
        /// <param name="inputStream">The buffer, at the start tag.</param>
        /// <param name="tags">The tag names handled.</param>
        /// <param name="args">The argument names allowed.</param>
        protected AbstractLinkStartHandler(BbcodeBuffer inputStream, string[] tags, string[] args)
        {
            string[] parts = inputStream.ReadTag().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || !tags.Contains(parts[0]))
            {
                throw new BbcodeException("Unexpected tag [" + string.Join(" ", parts) + "]");
            }

            foreach (string part in parts.Skip(1))
            {
                string[] pair = part.Split(new[] { '=' }, 2);
                if (pair.Length != 2 || !args.Contains(pair[0]))
                {
                    throw new BbcodeException("Unexpected argument " + part + " in the tag " + parts[0]);
                }

                this.values[pair[0]] = pair[1];
            }
        }

        /// <inheritdoc/>
        public Inline CreateInline()
        {
            var link = new Hyperlink();
            link.Click += (sender, e) => this.Navigate();
            return link;
        }

        /// <summary>
        /// Navigates, as a click on the link does.
        /// </summary>
        public void Navigate()
        {
            this.OnRequestNavigate();
        }

        /// <summary>
        /// Gets an argument of the start tag.
        /// </summary>
        /// <param name="name">The argument name.</param>
        /// <param name="required">If a missing argument is an error.</param>
        /// <returns>The value, or null if it is missing.</returns>
        protected string GetArg(string name, bool required)
        {
            string value;
            if (!this.values.TryGetValue(name, out value) && required)
            {
                throw new BbcodeException("Missing argument " + name);
            }

            return value;
        }

        /// <summary>
        /// Runs when the link is clicked.
        /// </summary>
        protected abstract void OnRequestNavigate();
    }

    /// <summary>
    /// An error in BBCode.
    /// </summary>
    public class BbcodeException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BbcodeException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public BbcodeException(string message)
            : base(message)
        {
        }
    }
}
