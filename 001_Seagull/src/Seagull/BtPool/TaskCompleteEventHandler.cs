/*
 * Declares a delegate type whose handlers take a sender object and event arguments.
 */
using System;

namespace Seagull.BtPool
{
    public delegate void TaskCompleteEventHandler(Object sender, EventArgs e);
}
