/*
 * Serializable pair of public, mutable strings: a name and a value.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    public struct UDefProp
    {
        public string name;
        public string value;
    }
}
