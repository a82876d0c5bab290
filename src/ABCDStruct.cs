/*
 * Four unsigned 32-bit fields laid out sequentially with 4-byte packing for interop.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4, CharSet=CharSet.Ansi)]
internal struct ABCDStruct {
	// Fields
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}
