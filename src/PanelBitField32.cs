/*
 * Edits a 32-bit value as a row of check boxes, one per bit, and writes the result back as eight
 * hex digits into an owning text box when the panel closes itself. VALUE converts between the
 * number and the boxes in both directions, and OWNER names the TextBox that receives the result.
 * One System.Timers.Timer in m_timerLeave decides when the panel closes: showing the panel or the
 * pointer leaving it starts the countdown, and movement over the panel, a box or a label stops it.
 * When it elapses, Timer_Leave moves onto the UI thread, hides the parent, rebuilds the value from
 * the boxes and writes it to the owner. Several handlers replace m_timerLeave with a new instance,
 * so each handler acts on whichever instance the field holds at that moment.
 */
using System;
using System.Windows.Forms;
using System.Timers;

namespace PCIBuddy
{
    public partial class PanelBitField32 : UserControl
    {
        /// <summary>
        /// Receives the hex text when the panel closes itself; while it is null, closing hides the
        /// panel but writes nothing anywhere.
        /// </summary>
        private System.Windows.Forms.TextBox m_objOwner = null;
        /// <summary>
        /// The countdown that closes the panel. It starts at 3000 ms, is replaced by a 300 ms
        /// instance once the pointer has entered, and is replaced by a 3000 ms one again on each
        /// close; every replacement needs Timer_Leave attached again.
        /// </summary>
        private System.Timers.Timer m_timerLeave;
        //---
        //---------------------------------------
        public UInt32 VALUE
        {
            // Builds the number from the most significant box down: each step shifts the bits
            // gathered so far one place left, then ORs in the next box, so after 32 boxes the
            // first one read ends up in bit 31. With only boxes 31 and 0 checked, the first 1 is
            // shifted 31 times to 0x80000000 and the final OR gives 0x80000001; with no box
            // checked the result stays 0.
            get
            {
                UInt32 uiTMP = 0;
                if (this.checkBoxBit_31.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_30.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_29.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_28.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_27.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_26.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_25.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_24.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_23.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_22.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_21.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_20.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_19.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_18.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_17.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_16.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_15.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_14.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_13.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_12.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_11.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_10.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_9.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_8.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_7.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_6.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_5.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_4.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_3.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_2.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                if (this.checkBoxBit_1.Checked == true) uiTMP |= 1;
                uiTMP <<= 1;
                // The last box is ORed with no shift after it, so it fills bit 0; one more shift
                // would move every bit up a place and push bit 31 out.
                if (this.checkBoxBit_0.Checked == true) uiTMP |= 1;

                return uiTMP;
            }

            // Walks a one-bit mask from bit 0 upward and sets each box to whether that bit is set
            // in value, so every box is rewritten on each assignment and no earlier state
            // survives. For value 0x5 the mask tests 0x1, 0x2 and 0x4 in turn, checking boxes 0
            // and 2 and clearing box 1 and all higher boxes.
            set
            {
                UInt32 uiTMP = 0x1;
                // After the AND only the masked bit can remain, so comparing with zero is enough
                // to tell whether that single bit is set.
                this.checkBoxBit_0.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_1.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_2.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_3.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_4.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_5.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_6.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_7.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_8.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_9.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_10.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_11.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_12.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_13.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_14.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_15.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_16.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_17.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_18.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_19.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_20.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_21.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_22.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_23.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_24.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_25.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_26.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_27.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_28.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_29.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_30.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
                this.checkBoxBit_31.Checked = ((value & uiTMP) > 0) ? true : false; uiTMP <<= 1;
            }
        }
        //---
        //---
        //---------------------------------------
        public object OWNER
        {
            // Write-only: the panel never hands the owner back, and assigning again simply
            // replaces the previous target.
            set
            {
                // The as cast turns null or anything that is not a TextBox into null instead of
                // throwing, which leaves the write-back in Timer_Leave switched off.
                m_objOwner = value as System.Windows.Forms.TextBox;
            }
        }
        //---
        //---
        //---------------------------------------

        #region Local EVENT
        //---
        //------------------
        private void Timer_Leave(object Sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer that elapsed is stopped here, on the thread-pool thread.
            ((System.Timers.Timer)Sender).Stop();

            // Elapsed arrives on a thread-pool thread and Windows Forms controls may only be
            // touched from the thread that created them, so all of the work goes through Invoke.
            // When InvokeRequired is false, nothing happens beyond the Stop above: the panel stays
            // visible and the owner is not updated.
            if (this.InvokeRequired == true)
            {
                // Invoke blocks the timer thread until the delegate has run on the UI thread, so
                // the panel is hidden and the text written before this handler returns.
                this.Invoke(new MethodInvoker(() =>
                {
                    // Replacing the timer here, on the UI thread like the other handlers that
                    // swap it, resets the delay to 3000 ms, so the next time the panel is shown
                    // the user again gets three seconds before it closes by itself. The handler
                    // is attached again because the new instance starts with no subscribers.
                    m_timerLeave = new System.Timers.Timer(3000);
                    m_timerLeave.Elapsed += new ElapsedEventHandler(Timer_Leave);
                    // Needs a parent; the panel is expected to sit in the pop-up container that is
                    // hidden here. Hiding raises VisibleChanged on checkBoxBit_0, which leaves the
                    // new timer stopped until the panel is shown again.
                    this.Parent.Hide();
                    // Same most-significant-first accumulation as the VALUE getter, written out
                    // again here; a change to the bit order has to be made in both places for the
                    // owner's text to match VALUE.
                    UInt32 uiTMP = 0;
                    if (this.checkBoxBit_31.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_30.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_29.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_28.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_27.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_26.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_25.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_24.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_23.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_22.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_21.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_20.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_19.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_18.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_17.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_16.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_15.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_14.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_13.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_12.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_11.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_10.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_9.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_8.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_7.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_6.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_5.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_4.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_3.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_2.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_1.Checked == true) uiTMP |= 1;
                    uiTMP <<= 1;
                    if (this.checkBoxBit_0.Checked == true) uiTMP |= 1;
                    // X8 gives upper-case hex padded to eight digits, so 0x80000001 becomes
                    // 80000001 and 0x1F becomes 0000001F. The text is assigned after the parent
                    // has been hidden, so the owner changes with the panel already closed.
                    if (m_objOwner != null) m_objOwner.Text = string.Format("{0:X8}", uiTMP);
                })
                );
            }
        }
        #endregion

        #region Mouse EVENT
        //---
        //------------------
        public PanelBitField32()
        {
            // Creates the boxes and labels and attaches the mouse and VisibleChanged handlers, all
            // of which go through m_timerLeave, so the timer is created directly after.
            InitializeComponent();
            // The first countdown lasts three seconds, giving the user time to bring the pointer
            // onto the panel after it is shown.
            m_timerLeave = new System.Timers.Timer(3000);
            m_timerLeave.Elapsed += new ElapsedEventHandler(Timer_Leave);
        }
        //---
        //------------------
        private void PanelBitField32_MouseLeave(object sender, EventArgs e)
        {
            // Leaving starts the countdown rather than hiding at once. The panel also gets
            // MouseLeave when the pointer moves onto one of its own boxes or labels, which is why
            // every child stops the timer again on MouseMove.
            m_timerLeave.Start();
        }
        //---
        //------------------
        private void PanelBitField32_MouseEnter(object sender, EventArgs e)
        {
            // The current instance is stopped before it is dropped, so a countdown already running
            // cannot still fire and close the panel while the pointer is over it.
            m_timerLeave.Stop();
            // Once the pointer has been on the panel, a later departure closes it after 300 ms
            // instead of three seconds. For example: shown, entered, then left, and the panel
            // closes about 0.3 s after leaving; Timer_Leave brings back 3000 ms for the next
            // showing.
            m_timerLeave = new System.Timers.Timer(300);
            // Without this the replacement would elapse with no subscriber, and leaving would
            // never close the panel.
            m_timerLeave.Elapsed += new ElapsedEventHandler(Timer_Leave);
        }
        //---
        //------------------
        private void PanelBitField32_MouseMove(object sender, MouseEventArgs e)
        {
            // Stopping on every move keeps the panel open for as long as the pointer stays over
            // its background.
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_0_VisibleChanged(object sender, EventArgs e)
        {
            // Raised when the panel is shown and again when it is hidden. Only showing starts the
            // countdown, without any mouse event; one started on hiding would fire on the hidden
            // panel or cut short its next showing.
            if (checkBoxBit_0.Visible)
                m_timerLeave.Start();
        }
        //---
        //------------------
        private void checkBoxBit_0_MouseMove(object sender, MouseEventArgs e)
        {
            // Every box and label has its own MouseMove handler doing this same Stop. A control
            // added to the panel needs one as well, or the MouseLeave the panel gets when the
            // pointer moves onto that control would close the panel after the delay even though
            // the pointer never left.
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_1_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_2_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_3_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_4_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_5_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_6_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_7_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_8_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_9_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_10_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_11_MouseMove(object sender, MouseEventArgs e)
        {
            // Boxes are only 12 by 11 pixels with no margin, so the pointer crosses from one box
            // to the next often; each crossing lands in one of these handlers and stops the timer
            // again.
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_12_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_13_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_14_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_15_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_16_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_17_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_18_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_19_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_20_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_21_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_22_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_23_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_24_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_25_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_26_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_27_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_28_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_29_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_30_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void checkBoxBit_31_MouseMove(object sender, MouseEventArgs e)
        {
            // Box 31 is the leftmost column, next to the panel's left border, so leaving across
            // that border usually happens just after this handler has stopped the timer, and the
            // panel's MouseLeave then starts it again.
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void label1_MouseMove(object sender, MouseEventArgs e)
        {
            // The labels sit in the strip above the box columns, so moving over them has to cancel
            // a pending close just as moving over a box does.
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void label3_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void label7_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void label6_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void label11_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void label10_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void label13_MouseMove(object sender, MouseEventArgs e)
        {
            // label13 and label12 are stacked above the leftmost column; each is its own mouse
            // target, which is why each one has its own handler.
            m_timerLeave.Stop();
        }
        //---
        //------------------
        private void label12_MouseMove(object sender, MouseEventArgs e)
        {
            m_timerLeave.Stop();
        }
        //---
        #endregion
    }
}
