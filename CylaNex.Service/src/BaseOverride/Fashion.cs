/*
 * Fashion derives from CylaNexBase and adds no members of its own.
 */
namespace CylaNex.Service.BaseOverride
{
    class Fashion: CylaNexBase
    {
    }
}
