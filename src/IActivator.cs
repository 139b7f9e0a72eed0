using System;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// The IActivator interface provides an entry point for all plug-ins
    /// implementing the PluginSession interface. Only one class implementing
    /// this interface shall be used per Plug-in, it provides connection to
    /// all supported sessions.
    /// </summary>
    public interface IActivator
    {
        /// <summary>
        /// Method called by ECM Commander which creates a new instance of
        /// the specified type. This method will be called when the core
        /// provides the new instance to a Plug-In or if a Plug-In requests a
        /// new instance, that shall be provided to the other installed
        /// Plug-Ins.
        /// </summary>
        /// <param name="type">Type of the new instance to be created</param>
        /// <returns>
        /// New instance of the specified type or null if not supported.
        /// </returns>
        object CreateInstance(Type type);
    }
}
