namespace Crypto.Resources
{
    /// <summary>
    /// Stand-in for the lookup of the strings that the code keeps hidden behind numbers
    /// (here ZipHelper's entry-name separator, key 230; the projects that reference this one forward
    /// their own lookup names to it). The hidden strings and their decoder are not part of this
    /// repository and are not rebuilt: nothing is decoded, and each number answers the marker
    /// "#n", a text that equals no real value, so a job runs on and stops only where the hidden
    /// value itself is needed.
    /// </summary>
    public static class EmbeddedCrypto
    {
        public static object ReadEmbeddedString(int key)
        {
            return "#" + key;
        }
    }
}
