/*
 * Base for every encoded message: whether its body is compressed, and the size class the encoder
 * starts from.
 */
namespace GalriDex
{
    public abstract class Msg
    {
        public abstract bool Compress { get; }

        public abstract ContentSize MessageSize { get; }
    }
}
