/*
 * Defines a callback signature for announcing that something was modified.
 */
namespace Seagull.Security.Configuration
{
    using System;

    /// <summary>
    /// Handlers receive only the sender and plain EventArgs, with no change details.
    /// </summary>
    internal delegate void ModifiedEventHandler(object sender, EventArgs e);
}
