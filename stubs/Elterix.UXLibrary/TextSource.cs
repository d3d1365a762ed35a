// Stand-in for the host framework's text sources: only the members that Elterix.Wpf.UI calls.
namespace Ellemex.Framework.UXLibrary
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Documents;
    using Ellemex.Framework.UXLibrary.Helper.Bbcode;

    /// <summary>
    /// A text to show.
    /// </summary>
    public interface ITextSource
    {
        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <returns>The text.</returns>
        string GetText();

        /// <summary>
        /// Creates the inline that shows the text.
        /// </summary>
        /// <returns>The inline.</returns>
        Inline CreateInline();
    }

    /// <summary>
    /// Makes text sources.
    /// </summary>
    public class TextSource : ITextSource
    {
        /// <summary>
        /// Gets the text.
        /// </summary>
        private readonly Func<string> text;

        /// <summary>
        /// <see langword="true" /> iff the text is BBCode to render.
        /// </summary>
        private readonly bool isBbcode;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSource"/> class.
        /// </summary>
        /// <param name="text">Gets the text.</param>
        /// <param name="isBbcode">If the text is BBCode to render.</param>
        private TextSource(Func<string> text, bool isBbcode)
        {
            this.text = text;
            this.isBbcode = isBbcode;
        }

        /// <summary>
        /// A fixed text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The text source.</returns>
        public static ITextSource String(string text)
        {
            return new TextSource(() => text, false);
        }

        /// <summary>
        /// The source's text, each [NAME] that is a property of <paramref name="resourceKeys"/>
        /// replaced by the application resource that the property's value names.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="resourceKeys">An object whose properties name resources.</param>
        /// <returns>The text source.</returns>
        public static ITextSource DynamicCompound(ITextSource source, object resourceKeys)
        {
            return new TextSource(
                () =>
                {
                    string compound = source.GetText();
                    foreach (PropertyInfo property in resourceKeys.GetType().GetProperties())
                    {
                        string placeholder = "[" + property.Name + "]";
                        if (compound.Contains(placeholder))
                        {
                            object resource = Application.Current.FindResource(property.GetValue(resourceKeys, null));
                            compound = compound.Replace(placeholder, Convert.ToString(resource, CultureInfo.CurrentCulture));
                        }
                    }

                    return compound;
                },
                false);
        }

        /// <summary>
        /// The source's text, rendered as BBCode.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>The text source.</returns>
        public static ITextSource Bbcode(ITextSource source)
        {
            return new TextSource(source.GetText, true);
        }

        /// <inheritdoc/>
        public string GetText()
        {
            return this.text();
        }

        /// <inheritdoc/>
        public Inline CreateInline()
        {
            if (!this.isBbcode)
            {
                return new Run(this.GetText());
            }

            var span = new Span();
            Helper.Bbcode.Bbcode.ReadContent(new BbcodeBuffer(this.GetText()), span.Inlines);
            return span;
        }
    }
}
