/*
 * Crystal colors as bit flags, so Red | Blue combines to 3.
 */
using System;

namespace SolroRel
{
	[Flags]
	public enum CrystalColor { Red = 1, Blue = 2, Green = 4, Yellow = 8 };
}
