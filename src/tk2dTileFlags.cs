/*
 * Tile flip flags held in bits 24 and 25, combinable with bitwise or.
 */
using System;

[Flags]
public enum tk2dTileFlags
{
    None			= 0x00000000,
    FlipX			= 0x01000000,
    FlipY			= 0x02000000
}
