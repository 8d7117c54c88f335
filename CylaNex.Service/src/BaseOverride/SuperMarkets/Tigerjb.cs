/*
 * Adds nothing to SuperMarket beyond a constructor that defers to the base constructor.
 */
using System.Data.SqlClient;
using CylaNex.Model;
using Tiger.Utility;

namespace CylaNex.Service.BaseOverride.SuperMarkets
{
    /// <summary>
    /// Tigerjb
    /// </summary>
    public class Tigerjb : SuperMarket
    {
        public Tigerjb()
            : base()
        { }

    }
}
