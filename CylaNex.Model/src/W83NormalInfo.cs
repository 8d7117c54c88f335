/*
 * Key and Name string pair with no behaviour; both start null.
 */
namespace CylaNex.Model
{
    public class W83NormalInfo
    {
        public string Key { get; set; }

        public string Name { get; set; }
    }

    class W83PosInfo
    {
    }
}
