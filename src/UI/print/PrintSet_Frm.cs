/*
 * A print-settings dialog. Load copies the current PmSys values into the controls, Save copies
 * them back and closes with OK, and Cancel closes without changing anything.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using ValroZo.pmClass;
using ValroZo.PrintEnum;

namespace ValroZo.UI.print
{
    /// <summary>
    /// 编辑 PmSys 中的打印设置；保存只改内存中的值，退出时由 FunMain.SaveParaIni 写入 INI。
    /// </summary>
    public partial class PrintSet_Frm : Form
    {
        public PrintSet_Frm()
        {
            InitializeComponent();
        }

        private void PrintSet_Frm_Load(object sender, EventArgs e)
        {
            cmbPrintType.DataSource = Enum.GetValues(typeof(DeviceType));
            cmbPrintType.SelectedItem = PmSys.PrintType;
            // NumericUpDown throws when Value falls outside Minimum..Maximum, so the stored number
            // is clamped first; a stored LPT of 12 shows as 9.
            numLpt.Value = Math.Max(numLpt.Minimum, Math.Min(numLpt.Maximum, PmSys.PrintLpt));
            numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, PmSys.PrintPort));
            foreach (string name in PrinterSettings.InstalledPrinters)
                cmbPrintName.Items.Add(name);
            // Setting Text rather than SelectedItem keeps a stored printer name visible even when
            // it is not among the installed printers.
            cmbPrintName.Text = PmSys.PrintName;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            PmSys.PrintType = (DeviceType)cmbPrintType.SelectedItem;
            PmSys.PrintLpt = (int)numLpt.Value;
            PmSys.PrintPort = (int)numPort.Value;
            // Trimmed, so a name typed with stray spaces is saved without them.
            PmSys.PrintName = cmbPrintName.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
