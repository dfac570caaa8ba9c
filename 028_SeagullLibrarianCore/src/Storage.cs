/*
 * Holds registry location constants. RootName joins a fixed software path with
 * Identity.Product.Name to form the product's registry root.
 */
using Microsoft.Win32;
using Seagull.Framework.Utility;


namespace Seagull.Librarian.Core
{
    public static class Storage
    {
        #region Registry

        public static class Registry
        {
            #region Constants

            public static readonly string RootName = @"SOFTWARE\Seagull Scientific\" +
                    Identity.Product.Name;

            #endregion
        }

        #endregion
    }
}
