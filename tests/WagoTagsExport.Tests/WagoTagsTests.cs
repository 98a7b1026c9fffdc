using System.IO;
using System.Linq;
using OfficeOpenXml;
using Xunit;

namespace WagoTagsExport.Tests
{
	public class WagoTagsTests
	{
		const string Exp =
			"VAR_GLOBAL\r\n" +
			"\tStart AT %IX0.0 : BOOL;\r\n" +
			"\tSpeed AT %QW3 : WORD;\r\n" +
			"\tValues AT %MW10 : ARRAY [0..9] OF WORD;\r\n" +
			"\tText AT %MW20 : STRING(20); (* operator text *)\r\n" +
			"\tRemote AT %QW1000 : WORD;\r\n" +
			"\tCounter : INT;\r\n" +
			"END_VAR\r\n";

		static string TempFile(string name)
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, name);
		}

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
			Assert.Equal(new[] { 1, 1, 10, 1, 1 }, list.Select(t => t.Quantity));
		}

		[Fact]
		public void ExportEsaCrew_WritesTagRows()
		{
			string file = TempFile("tags");
			Assert.Equal(5, Load(Exp, WagoPlcType.G2).ExportEsaCrew(file, "PLC", "Wago"));

			using (ExcelPackage p = new ExcelPackage(new FileInfo(file + ".xlsx")))
			{
				ExcelWorksheet ws = p.Workbook.Worksheets[1];
				int[] columns = { 1, 2, 4, 6, 9, 10, 11 };
				string[] Row(int row) => columns.Select(c => ws.Cells[row, c].Text).ToArray();
				const string registers = "FC 03-16 (read/write multiple registers)";

				Assert.Equal(new[] { "Name", "Folder", "TagType", "Device", "DataArea", "DataType", "Address1" }, Row(11));
				Assert.Equal(new[] { "Start", "Address=00" }, new[] { ws.Cells[12, 1].Text, ws.Cells[12, 11].Text });
				Assert.Equal(new[] { "Speed", "Wago", "UI", "PLC", registers, "Word", "Address=02 03" }, Row(13));
				Assert.Equal(new[] { "Values", "Wago", "UI(10)", "PLC", registers, "Word", "Address=30 0A" }, Row(14));
				Assert.Equal(new[] { "Text", "Wago", "STRING(20,1)", "PLC", registers, "String (Ansi)", "Address=30 14" }, Row(15));
				Assert.Equal(new[] { "Remote", "Wago", "UI", "PLC", registers, "Word", "Address=03 E8" }, Row(16));
				Assert.Equal("", ws.Cells[17, 1].Text);
			}
		}

		[Fact]
		public void ExportProfaceCSV_WritesTagLines()
		{
			string file = TempFile("tags");
			Assert.Equal(5, Load(Exp, WagoPlcType.G2).ExportProfaceCSV(file, "PLC1"));

			string[] lines = File.ReadAllLines(file + ".csv");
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
			Assert.Equal(3, Load(Exp, WagoPlcType.PFC).ExportProfaceCSV(file, "PLC1"));

			Assert.Equal(new[] {
				"Values,,WordAddress,PLC1,412299,,",
				"Text,,WordAddress,PLC1,412309,,",
				"Remote,,WordAddress,PLC1,301001,," }, File.ReadAllLines(file + ".csv").Skip(5));
		}
	}
}
