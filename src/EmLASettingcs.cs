/*
 * Builds the dialog in code: Group places four group boxes, Add stacks label-and-control rows
 * inside them, and List, Number and Bits make the controls. Keep copies the controls into the
 * public fields at the end of construction, so the fields start at the defaults, and again
 * whenever the dialog closes with OK. Any other close copies the fields back into the controls, so
 * the next showing starts from the last kept values. The mask and pattern boxes are read-only and
 * are set through a BitField32 pop-up that a mouse press opens under the box and that closing the
 * dialog disposes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PCIBuddy
{
    /// <summary>
    /// Settings of the embedded logic analyzer, read by PanelEmLA when it builds the J command.
    /// The fields hold the values of the last OK; Cancel puts them back into the controls.
    /// </summary>
    public class EmLASettingcs : Form
    {
        /// <summary>
        /// Each int except two is a SelectedIndex, which equals the number shown because Number
        /// lists 0 up to its maximum in order (Position item 37 is 37).
        /// Output_Setting_Output_Destination is 1 when the box is checked and 0 otherwise. The
        /// counter and output mode come from the PanelBitField5 VALUE.
        /// </summary>
        public int Output_Setting_LA_Sample_Rate, Output_Setting_Output_Destination, Output_Setting_Sample_Rate, Trigger_Condition_Counter,
            Trigger_Condition_Position, Trigger_Condition_Mode, Output_Setting_Mode, Output_Setting_Port;
        // Trigger mode "0" is off, "1" a pattern; mask and pattern are 8 hex digits.
        public string Trigger_1_Mode, Trigger_1_Mask, Trigger_1_Pattern, Trigger_2_Mode, Trigger_2_Mask, Trigger_2_Pattern;

        internal ComboBox comboBoxTrigger1Mode, comboBoxTrigger2Mode;
        internal TextBox textBoxTrigger1Mask, textBoxTrigger1Pattern, textBoxTrigger2Mask, textBoxTrigger2Pattern;
        // Numbers are picked from lists: Mono's NumericUpDown can keep its old value when typing replaces a selection.
        internal ComboBox comboBoxConditionMode, comboBoxPosition, comboBoxLASampleRate, comboBoxSampleRate, comboBoxPort;
        internal PanelBitField5 panelBitField5Counter, panelBitField5Mode;
        internal CheckBox checkBoxDestination;
        // The pop-up that sets the bits of a mask or pattern box and writes them back into it. It is made anew
        // for each showing of the dialog: under Mono, ShowDialog disables the forms that exist already.
        private BitField32 m_frmBitField32;

        public EmLASettingcs()
        {
            // A group is 24 pixels high plus 27 per row. Three rows give 105, so the trigger boxes
            // end at 117, above the boxes at 122, and the five-row output box ends at 281, above
            // the buttons at 290.
            GroupBox trigger1 = Group("Trigger 1", 12, 12, 3), trigger2 = Group("Trigger 2", 300, 12, 3);
            GroupBox condition = Group("Trigger Condition", 12, 122, 3), output = Group("Output Setting", 300, 122, 5);

            comboBoxTrigger1Mode = Add(trigger1, "Mode", List("Off", "Pattern"));
            textBoxTrigger1Mask = Add(trigger1, "Mask", Bits());
            textBoxTrigger1Pattern = Add(trigger1, "Pattern", Bits());
            comboBoxTrigger2Mode = Add(trigger2, "Mode", List("Off", "Pattern"));
            textBoxTrigger2Mask = Add(trigger2, "Mask", Bits());
            textBoxTrigger2Pattern = Add(trigger2, "Pattern", Bits());
            comboBoxConditionMode = Add(condition, "Mode", Number(7));
            panelBitField5Counter = Add(condition, "Counter", new PanelBitField5());
            comboBoxPosition = Add(condition, "Position", Number(127));
            comboBoxLASampleRate = Add(output, "LA Sample Rate", Number(15));
            comboBoxSampleRate = Add(output, "Sample Rate", Number(15));
            checkBoxDestination = Add(output, "Output Destination", new CheckBox { AutoSize = true });
            panelBitField5Mode = Add(output, "Mode", new PanelBitField5());
            comboBoxPort = Add(output, "Port", Number(63));
            // List leaves every box on its first item, so Trigger 1 is moved to Pattern here,
            // before Keep records the defaults.
            comboBoxTrigger1Mode.SelectedIndex = 1;

            // Each button's DialogResult closes the modal dialog with that result, and
            // AcceptButton and CancelButton give the same results for Enter and Esc.
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(408, 290) };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(496, 290) };
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(588, 326);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "EmLA Setting";
            // Without this first Keep the string fields stay null, and a Cancel on the first
            // showing would make int.Parse throw.
            Keep();
        }

        private GroupBox Group(string text, int x, int y, int rows)
        {
            GroupBox box = new GroupBox { Text = text, Location = new Point(x, y), Size = new Size(276, 24 + 27 * rows) };
            Controls.Add(box);
            return box;
        }

        // One row of a group: a label and its control.
        private static T Add<T>(GroupBox box, string text, T control) where T : Control
        {
            // Each row adds a label and a control, so half the child count is the row index. The
            // third row (four children) sits at 20 + 54 = 74, with its label 3 pixels lower to
            // line up with the control's text.
            int y = 20 + 27 * (box.Controls.Count / 2);
            box.Controls.Add(new Label { Text = text, Location = new Point(10, y + 3), AutoSize = true });
            control.Location = new Point(130, y);
            box.Controls.Add(control);
            return control;
        }

        private static ComboBox List(params object[] items)
        {
            // DropDownList accepts no typed text, so each value is one of the listed items.
            ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
            box.Items.AddRange(items);
            box.SelectedIndex = 0;
            return box;
        }

        private static ComboBox Number(int max)
        {
            return List(Enumerable.Range(0, max + 1).Cast<object>().ToArray());
        }

        private TextBox Bits()
        {
            // The text is read-only, so only code changes it; the starting 00000000 parses to 0 in
            // the mouse handler.
            TextBox box = new TextBox { Text = "00000000", ReadOnly = true, Width = 90 };
            box.MouseDown += textBoxBits_MouseDown;
            return box;
        }

        private void textBoxBits_MouseDown(object sender, MouseEventArgs e)
        {
            TextBox box = (TextBox)sender;

            // One pop-up serves every box while the dialog is open. A press on another box
            // retargets it with SetOwner, reloads VALUE from that box's hex text (FFFFFFFF gives
            // 4294967295) and moves it just below the box. Show runs only while the pop-up is
            // hidden.
            if (m_frmBitField32 == null)
                m_frmBitField32 = new BitField32 { StartPosition = FormStartPosition.Manual };
            m_frmBitField32.SetOwner(box);
            m_frmBitField32.VALUE = Convert.ToUInt32(box.Text, 16);
            m_frmBitField32.Location = box.PointToScreen(new Point(0, box.Height));
            if (!m_frmBitField32.Visible)
                m_frmBitField32.Show(this);
        }

        private void Keep()
        {
            // Trigger modes are kept as index strings, "0" or "1", and the PanelBitField5 values
            // are cast from uint to int.
            Trigger_1_Mode = comboBoxTrigger1Mode.SelectedIndex.ToString();
            Trigger_1_Mask = textBoxTrigger1Mask.Text;
            Trigger_1_Pattern = textBoxTrigger1Pattern.Text;
            Trigger_2_Mode = comboBoxTrigger2Mode.SelectedIndex.ToString();
            Trigger_2_Mask = textBoxTrigger2Mask.Text;
            Trigger_2_Pattern = textBoxTrigger2Pattern.Text;
            Trigger_Condition_Mode = comboBoxConditionMode.SelectedIndex;
            Trigger_Condition_Counter = (int)panelBitField5Counter.VALUE;
            Trigger_Condition_Position = comboBoxPosition.SelectedIndex;
            Output_Setting_LA_Sample_Rate = comboBoxLASampleRate.SelectedIndex;
            Output_Setting_Sample_Rate = comboBoxSampleRate.SelectedIndex;
            Output_Setting_Output_Destination = checkBoxDestination.Checked ? 1 : 0;
            Output_Setting_Mode = (int)panelBitField5Mode.VALUE;
            Output_Setting_Port = comboBoxPort.SelectedIndex;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Disposing here and clearing the field makes the next showing build its own pop-up on
            // the first mouse press.
            if (m_frmBitField32 != null)
                m_frmBitField32.Dispose();
            m_frmBitField32 = null;
            // Only OK keeps the edits; Cancel, Esc and the title-bar close all take the else
            // branch.
            if (DialogResult == DialogResult.OK)
            {
                Keep();
            }
            else
            {
                comboBoxTrigger1Mode.SelectedIndex = int.Parse(Trigger_1_Mode);
                textBoxTrigger1Mask.Text = Trigger_1_Mask;
                textBoxTrigger1Pattern.Text = Trigger_1_Pattern;
                comboBoxTrigger2Mode.SelectedIndex = int.Parse(Trigger_2_Mode);
                textBoxTrigger2Mask.Text = Trigger_2_Mask;
                textBoxTrigger2Pattern.Text = Trigger_2_Pattern;
                comboBoxConditionMode.SelectedIndex = Trigger_Condition_Mode;
                panelBitField5Counter.VALUE = (uint)Trigger_Condition_Counter;
                comboBoxPosition.SelectedIndex = Trigger_Condition_Position;
                comboBoxLASampleRate.SelectedIndex = Output_Setting_LA_Sample_Rate;
                comboBoxSampleRate.SelectedIndex = Output_Setting_Sample_Rate;
                checkBoxDestination.Checked = Output_Setting_Output_Destination == 1;
                panelBitField5Mode.VALUE = (uint)Output_Setting_Mode;
                comboBoxPort.SelectedIndex = Output_Setting_Port;
            }
            // The base call comes last so FormClosed handlers see the fields and controls already
            // settled.
            base.OnFormClosed(e);
        }
    }
}
