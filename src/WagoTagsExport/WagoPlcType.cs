/*
 * PLC families for address mapping, and access kinds reported with Modbus offsets.
 */
namespace WagoTagsExport
{
	enum WagoPlcType
	{
		G2,
		PFC
	}

	enum IOType
	{
		DigitalOut,
		DigitalIn,
		AnalogOut,
		AnalogIn
	}
}
