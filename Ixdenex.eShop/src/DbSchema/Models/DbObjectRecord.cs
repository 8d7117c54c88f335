/*
 * Holds a database object's name together with an MD5 string.
 */
namespace Ixdenex.eShop.DbSchema.Models
{
    public class DbObjectRecord
    {
        public string Name { get; set; }
        public string MD5 { get; set; }
    }
}
