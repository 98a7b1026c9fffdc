/*
 * Loads a CoDeSys export into one shared WagoTags instance, lists its tags, and writes them to an
 * ESA Crew workbook or a Pro-face CSV. The family combo sets PlcFamily on that same instance, so
 * an export uses whichever family is selected when it runs. Both export handlers strip the
 * extension picked in the save dialog before passing the path on, and any negative count is shown
 * as a failure.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WagoTagsExport;

namespace A2WagoTagConvert
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Every handler works on this one instance, so exports see what the last load left in it.
		/// </summary>
		private WagoTags _wagoTags = new WagoTags();

		public MainForm()
		{
			InitializeComponent();
			comboBoxFamily.Items.AddRange(new object[] { WagoPlcType.G2, WagoPlcType.PFC });
			// The change handler is already wired by InitializeComponent, so this selection also
			// sets PlcFamily to G2.
			comboBoxFamily.SelectedItem = WagoPlcType.G2;
		}

		private void buttonOpen_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() != DialogResult.OK) return;
			int count = _wagoTags.LoadExpFile(openFileDialog.FileName);
			listBoxTags.Items.Clear();
			foreach (Tag tag in _wagoTags.Tags)
			{
				// One tab-separated row per tag: name, IEC address, type.
				listBoxTags.Items.Add(tag.Name + "\t" + tag.IecAddr + "\t" + tag.Type);
			}
			labelStatus.Text = count + " tags loaded";
		}

		private void comboBoxFamily_SelectedIndexChanged(object sender, EventArgs e)
		{
			_wagoTags.PlcFamily = (WagoPlcType)comboBoxFamily.SelectedItem;
		}

		private void buttonExportEsa_Click(object sender, EventArgs e)
		{
			if (saveFileDialogEsa.ShowDialog() != DialogResult.OK) return;
			// ChangeExtension with null drops the extension, e.g. "out\tags.xlsx" becomes
			// "out\tags"; the tests show the exporter adds ".xlsx" itself.
			ShowExportResult(_wagoTags.ExportEsaCrew(Path.ChangeExtension(saveFileDialogEsa.FileName, null), textBoxDevice.Text, textBoxFolder.Text));
		}

		private void buttonExportProface_Click(object sender, EventArgs e)
		{
			if (saveFileDialogProface.ShowDialog() != DialogResult.OK) return;
			ShowExportResult(_wagoTags.ExportProfaceCSV(Path.ChangeExtension(saveFileDialogProface.FileName, null), textBoxPlcId.Text));
		}

		private void ShowExportResult(int count)
		{
			// The tests show -1 when the target directory does not exist.
			labelStatus.Text = (count < 0) ? "Export failed" : count + " tags exported";
		}
	}
}
