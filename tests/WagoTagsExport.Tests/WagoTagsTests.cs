/*
 * Writes EXP text into a fresh temporary directory, loads it into WagoTags with a chosen family,
 * and checks the parsed tags, the ESA Crew cells, the Pro-face CSV lines and the Modbus offsets
 * for each family. Each export is also pointed under a path that is a file rather than a
 * directory, and it must return -1.
 */
using System.IO;
using System.Linq;
using OfficeOpenXml;
using Xunit;

namespace WagoTagsExport.Tests
{
	public class WagoTagsTests
	{
		/// <summary>
		/// Six variables, but Counter has no AT address, so five tags are expected; the trailing
		/// comment on Text must not end up in its type.
		/// </summary>
		const string Exp =
			"VAR_GLOBAL\r\n" +
			"\tStart AT %IX0.0 : BOOL;\r\n" +
			"\tSpeed AT %QW3 : WORD;\r\n" +
			"\tValues AT %MW10 : ARRAY [0..9] OF WORD;\r\n" +
			"\tText AT %MW20 : STRING(20); (* operator text *)\r\n" +
			"\tRemote AT %QW1000 : WORD;\r\n" +
			"\tCounter : INT;\r\n" +
			"END_VAR\r\n";

		/// <summary>
		/// Each call makes its own random directory, so tests never share files; nothing here
		/// deletes them.
		/// </summary>
		static string TempFile(string name)
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, name);
		}

		/// <summary>
		/// The count returned by LoadExpFile is ignored; callers only get the loaded instance.
		/// </summary>
		static WagoTags Load(string text, WagoPlcType family)
		{
			string file = TempFile("Globals.EXP");
			File.WriteAllText(file, text);
			WagoTags tags = new WagoTags();
			tags.PlcFamily = family;
			tags.LoadExpFile(file);
			return tags;
		}

		[Fact]
		public void LoadExpFile_ReadsAddressedTags()
		{
			string file = TempFile("Globals.EXP");
			File.WriteAllText(file, Exp);
			WagoTags tags = new WagoTags();

			Assert.Equal(5, tags.LoadExpFile(file));
			Tag[] list = tags.Tags.Cast<Tag>().ToArray();
			Assert.Equal(new[] { "Start", "Speed", "Values", "Text", "Remote" }, list.Select(t => t.Name));
			Assert.Equal(new[] { "BOOL", "WORD", "WORD", "STRING(20)", "WORD" }, list.Select(t => t.Type));
			Assert.Equal(new[] { "%IX0.0", "%QW3", "%MW10", "%MW20", "%QW1000" }, list.Select(t => t.IecAddr));
			// Quantity is the array length, so [0..9] gives 10; STRING(20) still counts as 1.
			Assert.Equal(new[] { 1, 1, 10, 1, 1 }, list.Select(t => t.Quantity));
		}

		[Fact]
		public void ExportEsaCrew_WritesTagRows()
		{
			string file = TempFile("tags");
			// Inserting a TIME tag before END_VAR gives six rows; its TagType and DataType cells
			// are expected to be empty.
			WagoTags tags = Load(Exp.Replace("END_VAR", "\tDelay AT %MW40 : TIME;\r\nEND_VAR"), WagoPlcType.G2);
			Assert.Equal(6, tags.ExportEsaCrew(file, "PLC", "Wago"));
			Assert.Equal(-1, tags.ExportEsaCrew(Path.Combine(file, "tags"), "PLC", "Wago"));

			using (ExcelPackage p = new ExcelPackage(new FileInfo(file + ".xlsx")))
			{
				ExcelWorksheet ws = p.Workbook.Worksheets[1];
				// Row 11 holds the headers and tag rows start at 12; only these columns are
				// compared.
				int[] columns = { 1, 2, 4, 6, 9, 10, 11 };
				string[] Row(int row) => columns.Select(c => ws.Cells[row, c].Text).ToArray();
				const string registers = "FC 03-16 (read/write multiple registers)";

				Assert.Equal(new[] { "Name", "Folder", "TagType", "Device", "DataArea", "DataType", "Address1" }, Row(11));
				// Only the name and address are checked here, because bit tags use another data
				// area.
				Assert.Equal(new[] { "Start", "Address=00" }, new[] { ws.Cells[12, 1].Text, ws.Cells[12, 11].Text });
				Assert.Equal(new[] { "Speed", "Wago", "UI", "PLC", registers, "Word", "Address=02 03" }, Row(13));
				// For %MW tags the low address byte is the word number in hex: 0A is 10, 14 is 20,
				// 28 is 40; Remote's "03 E8" is 1000.
				Assert.Equal(new[] { "Values", "Wago", "UI(10)", "PLC", registers, "Word", "Address=30 0A" }, Row(14));
				Assert.Equal(new[] { "Text", "Wago", "STRING(20,1)", "PLC", registers, "String (Ansi)", "Address=30 14" }, Row(15));
				Assert.Equal(new[] { "Remote", "Wago", "UI", "PLC", registers, "Word", "Address=03 E8" }, Row(16));
				Assert.Equal(new[] { "Delay", "Wago", "", "PLC", registers, "", "Address=30 28" }, Row(17));
				// The empty row 18 shows that Counter, which has no address, produced no row.
				Assert.Equal("", ws.Cells[18, 1].Text);
			}
		}

		[Fact]
		public void ExportProfaceCSV_WritesTagLines()
		{
			string file = TempFile("tags");
			WagoTags tags = Load(Exp, WagoPlcType.G2);
			Assert.Equal(5, tags.ExportProfaceCSV(file, "PLC1"));
			Assert.Equal(-1, tags.ExportProfaceCSV(Path.Combine(file, "tags"), "PLC1"));

			string[] lines = File.ReadAllLines(file + ".csv");
			// A quoted header comes first, and the five tag lines come last.
			Assert.Equal("\"GP-Pro EX\"", lines[0]);
			Assert.Equal(new[] {
				"Start,,BitAddress,PLC1,100001,,",
				"Speed,,WordAddress,PLC1,400516,,",
				"Values,,WordAddress,PLC1,412299,,",
				"Text,,WordAddress,PLC1,412309,,",
				"Remote,,WordAddress,PLC1,301001,," }, lines.Skip(lines.Length - 5));
		}

		[Fact]
		public void PlcFamily_PfcMapsOnlyItsOwnAddresses()
		{
			string file = TempFile("tags");
			// Under PFC only three tags map; Start and Speed produce no line, and skipping five
			// lines drops the header block.
			Assert.Equal(3, Load(Exp, WagoPlcType.PFC).ExportProfaceCSV(file, "PLC1"));

			Assert.Equal(new[] {
				"Values,,WordAddress,PLC1,412299,,",
				"Text,,WordAddress,PLC1,412309,,",
				"Remote,,WordAddress,PLC1,301001,," }, File.ReadAllLines(file + ".csv").Skip(5));
		}

		/// <summary>
		/// Every address becomes a WORD tag named V, so the mapping is tested apart from the
		/// declared type; each tag is rendered as "addr=offset:IOType", or "addr=-1" when unmapped.
		/// </summary>
		static string Mapping(WagoPlcType family, params string[] addresses)
		{
			string exp = string.Concat(addresses.Select(a => "V AT " + a + " : WORD;\r\n"));
			IOType io = IOType.DigitalOut;
			return string.Join(" ", Load(exp, family).Tags.Cast<Tag>().Select(t =>
			{
				int offset = t.GetModbusOffset(family, ref io);
				return t.IecAddr + "=" + (offset < 0 ? "-1" : offset + ":" + io);
			}));
		}

		[Fact]
		public void GetModbusOffset_MapsEachAreaAndSizePerFamily()
		{
			// Under G2, bits from byte 256 reverse direction: %IX256.0 maps to DigitalOut and
			// %QX256.0 to DigitalIn, while %MX1.2 gives 12306 and %MD1 gives 12290.
			Assert.Equal("%IX0.1=1:DigitalIn %IX256.0=8192:DigitalOut %QX0.3=515:DigitalOut %QX256.0=4096:DigitalIn %MX1.2=12306:DigitalOut " +
				"%IB1=0:AnalogIn %QB3=513:AnalogOut %IW300=812:AnalogOut %QW256=256:AnalogIn %QD1=514:AnalogOut %MD1=12290:AnalogOut",
				Mapping(WagoPlcType.G2, "%IX0.1", "%IX256.0", "%QX0.3", "%QX256.0", "%MX1.2", "%IB1", "%QB3", "%IW300", "%QW256", "%QD1", "%MD1"));
			// Under PFC, %IX0.1, %QW256 and %QD1000 give -1, while %MX1.2 and %MD1 map as they do
			// under G2.
			Assert.Equal("%IX0.1=-1 %IX1000.1=1:DigitalOut %QX1001.0=6160:DigitalIn %MX1.2=12306:DigitalOut " +
				"%IW1000=0:AnalogOut %QW1000=1000:AnalogIn %QW256=-1 %QD1000=-1 %MD1=12290:AnalogOut",
				Mapping(WagoPlcType.PFC, "%IX0.1", "%IX1000.1", "%QX1001.0", "%MX1.2", "%IW1000", "%QW1000", "%QW256", "%QD1000", "%MD1"));
		}

		[Fact]
		public void ExportEsaCrew_ReadsIOBitsAsInputsAndCoilsButFieldbusBitsTheOtherWay()
		{
			string file = TempFile("tags");
			string exp = "In1 AT %IX0.0 : BOOL;\r\nOut1 AT %QX0.0 : BOOL;\r\nFbIn AT %IX256.0 : BOOL;\r\nFbOut AT %QX256.0 : BOOL;\r\n";
			Load(exp, WagoPlcType.G2).ExportEsaCrew(file, "PLC", "Wago");

			using (ExcelPackage p = new ExcelPackage(new FileInfo(file + ".xlsx")))
			{
				ExcelWorksheet ws = p.Workbook.Worksheets[1];
				// Column 9 (data area) and column 11 (address) are joined for rows 12 to 15.
				Assert.Equal(new[] {
					"FC 02 (read input status) Address=00",
					"FC 01-05 (read/write coil) Address=02 00",
					"FC 01-05 (read/write coil) Address=20 00",
					"FC 02 (read input status) Address=10 00" },
					Enumerable.Range(12, 4).Select(r => ws.Cells[r, 9].Text + " " + ws.Cells[r, 11].Text));
			}
		}

		[Fact]
		public void LoadExpFile_KeepsNamesHoldingAtAndSkipsComments()
		{
			// STATUS and DATA contain the letters AT, and the nested comment must close at its
			// outer "*)" so that Level is still read.
			WagoTags tags = Load(
				"STATUS AT %IW0 : WORD;\r\n" +
				"(* Pump AT %QX0.3 : BOOL;\r\n" +
				" Fan AT %QX0.4 : BOOL; *)\r\n" +
				"(* a (* b *) c *) Level AT %IW1 : WORD;\r\n" +
				"(* Old AT %IW2 : WORD; *) DATA AT %IW3 : WORD;\r\n", WagoPlcType.G2);

			Assert.Equal(new[] { "STATUS", "Level", "DATA" }, tags.Tags.Cast<Tag>().Select(t => t.Name));
		}
	}
}
