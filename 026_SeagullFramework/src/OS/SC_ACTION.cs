namespace Seagull.Framework.OS
{
}
