/*
 * Numbers four TCI_ codes 0 to 3, in the order 4b, 2b, 1b, bm.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum RgibSize
    {
        TCI_4b = 0,                
        TCI_2b = 1,                
        TCI_1b = 2,                
        TCI_bm = 3               
    }
}
