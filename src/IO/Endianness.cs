/*
 * Selects a byte order for IO code: LittleEndian is 0 and BigEndian is 1.
 */
namespace IO
{
	public enum Endianness
	{
		LittleEndian,		
		BigEndian
	}
}
