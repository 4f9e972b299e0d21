/*
 * Names two shared-memory versions, eSingle as 1 and eDual as 2.
 */
namespace EvneTo
{
    public enum TShareMemoryVersion
    {
        eSingle = 1,
        eDual
    }
}
