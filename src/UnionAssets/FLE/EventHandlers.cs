/*
 * Event callback signatures, one taking a CEvent and one taking no arguments.
 */
namespace UnionAssets.FLE
{
    public delegate void DataEventHandlerFunction(CEvent e);

    public delegate void EventHandlerFunction();
}
