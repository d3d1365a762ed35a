// Stand-in for the host framework's initializers: only the members that Elterix.Wpf.UI calls.
namespace Ellemex.Framework.UXLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A library initializer, as the host calls it.
    /// </summary>
    public interface IEllemexWpfInitializer
    {
        /// <summary>
        /// Starts the library.
        /// </summary>
        void OnStartup();

        /// <summary>
        /// Ends the library.
        /// </summary>
        void OnExit();
    }

    /// <summary>
    /// Base of the library initializers: starts the parents first and ends them last.
    /// </summary>
    public abstract class EllemexWpfInitializerBase : IEllemexWpfInitializer
    {
        /// <summary>
        /// The parents as started, to be ended on exit.
        /// </summary>
        private List<IEllemexWpfInitializer> startedParents = new List<IEllemexWpfInitializer>();

        /// <summary>
        /// Gets the initializers to run before this one.
        /// </summary>
        protected virtual IEnumerable<Lazy<IEllemexWpfInitializer>> Parents
        {
            get
            {
                return Enumerable.Empty<Lazy<IEllemexWpfInitializer>>();
            }
        }

        /// <summary>
        /// Starts the parents, merges the global dictionaries, then starts this library.
        /// </summary>
        public void OnStartup()
        {
            this.startedParents = this.Parents.Select(parent => parent.Value).ToList();
            foreach (var parent in this.startedParents)
            {
                parent.OnStartup();
            }

            this.OnMergeGlobalDictionaries();
            this.OnStartupImpl();
        }

        /// <summary>
        /// Ends this library, then the parents.
        /// </summary>
        public void OnExit()
        {
            this.OnExitImpl();
            foreach (var parent in this.startedParents)
            {
                parent.OnExit();
            }
        }

        /// <summary>
        /// Merges the library's global dictionaries into the application.
        /// </summary>
        protected virtual void OnMergeGlobalDictionaries()
        {
        }

        /// <summary>
        /// Starts the library.
        /// </summary>
        protected virtual void OnStartupImpl()
        {
        }

        /// <summary>
        /// Ends the library.
        /// </summary>
        protected virtual void OnExitImpl()
        {
        }
    }

    /// <summary>
    /// Initializer of the UX library.
    /// </summary>
    public class UxLibraryInitializer : EllemexWpfInitializerBase
    {
    }
}
