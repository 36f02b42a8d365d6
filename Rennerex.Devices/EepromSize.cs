/*
 * EEPROM capacity codes numbered from zero, with UNKNOWN set to -1.
 */
namespace Rennerex.Devices
{
	public enum EepromSize
	{
		UNKNOWN = -1,
		EEPROM_2K = 0,
		EEPROM_4K = 1,
		EEPROM_8K = 2,
		EEPROM_16K = 3,
		EEPROM_32K = 4,
		EEPROM_64K = 5,
	}
}
