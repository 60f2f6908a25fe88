/*
 * Holds one named color: a display name and its packed 32-bit code.
 */
using System;

namespace Memory4Fun.Model
{
    public class ColorInfo
    {
        public String ColorName { get; set; }
        public uint ColorCode { get; set; }
    }
}
