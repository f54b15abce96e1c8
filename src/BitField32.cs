/*
 * A borderless form that hosts one PanelBitField32 and passes its 32-bit VALUE and owner straight
 * through to that panel.
 */
using System.Windows.Forms;

namespace PCIBuddy
{
    public partial class BitField32 : Form
    {
        public BitField32()
        {
            // This must run first, because it creates the panel that SetOwner and VALUE use.
            InitializeComponent();
        }

        public void SetOwner(object obj)
        {
            panelBitField32.OWNER = obj;
        }

        public uint VALUE
        {
            get { return panelBitField32.VALUE; }
            set { panelBitField32.VALUE = value; }
        }
    }
}
