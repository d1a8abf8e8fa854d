// Stand-in for Union Assets' event framework (UnionAssets.FLE): the CEvent type that DataEventDispatcher names.
namespace UnionAssets.FLE
{
    public class CEvent { }
}
