/*
 * Sixteen-bit marker values, one for each BlockType name plus FMap, FPMap and DL. Several repeat
 * one byte twice, such as 0x8080 to 0x8686.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum MarkerType
    {
        BBTMarker = 0x8080,
        NBTMarker = 0x8181,
        FMapMarker = 0x8282,
        PMapMarker = 0x8383,
        AMapMarker = 0x8484,
        FPMapMarker = 0x8585,
        DLMarker = 0x8686,
        BCNorMarker = 0xBCEC,
        BCCompMarker = 0x93FF,
        BCHighMarker = 0x0010,
        _7CNorMarker = 0x7CEC,
        _7CCompMarker = 0x1CFF,
        _7CHighMarker = 0x0000,
        /// <summary>
        /// XBlockMarkar is 0x0101 and XXBlockMarker is 0x0201; only the high byte differs.
        /// </summary>
        XBlockMarkar = 0x0101,
        XXBlockMarker = 0x0201,
        SLBlockMarker = 0x0002,

        /// <summary>
        /// Old Block format
        /// </summary>
        SIBlockMarker = 0x0102
    }
}
