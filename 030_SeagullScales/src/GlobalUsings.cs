// The weights of the framework are used by every protocol and the communicator.
global using Seagull.Framework.Weights;
