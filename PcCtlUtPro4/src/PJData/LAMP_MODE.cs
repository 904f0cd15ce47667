
/*
 * Byte-sized lamp modes: normal is 0, eco is 1, and 2 marks invalid.
 */
namespace PJData
{
    public enum LAMP_MODE : byte
    {
        LM_NORMAL = 0,
        LM_ECO = 1,
        LM_INVALID = 2,
    };
}
