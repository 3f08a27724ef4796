/*
 * Defines the handler signature for events that carry a TTS argument.
 */
using System;
using System.Web;

namespace A
{
    /// <summary>
    /// Handlers get the raising object and its TTS data, returning nothing.
    /// </summary>
    internal delegate void TtsEventHandler(Object sender, TTS e);
}
