/*
 * Contract returning the integer task ID held by the implementer.
 */
namespace FenroRa
{
    public interface ISHTaskIDHolder
    {
        int getTaskID();
    }
}
