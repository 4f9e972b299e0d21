/*
 * Enumerates seven format choices, numbered zero for BREP through six for PCD.
 */
namespace PCR
{
    public enum ModelFormat
    {
        BREP,
        STEP,
        IGES,
        VRML,
        STL,
        IMAGE,
        PCD
    }
}
