/*
 * Draws a check box as a single bitmap from the project resources instead of the standard look.
 * The bitmap depends on two things: the CheckState and a visual state held in _iType. The mouse
 * and enabled-change overrides set _iType and call Invalidate, which makes OnPaint run again.
 * PaintBut then picks one of twelve images, one for each pair of check state and visual state.
 * Only the constructor that takes a container sets a fixed size, a blue background and turns off
 * AutoSize.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NorsaTo.Properties;

#endregion

namespace NorsaTo
{
	/// <summary>
	/// Summary description for ALU_CheckBox.
	/// </summary>
	public class ALU_CheckBox : System.Windows.Forms.CheckBox
	{
		        #region Variable
                /// <summary>
                /// Visual state read by PaintBut: 0 normal, 1 highlighted, 2 pressed, and any other
                /// value gives the disabled image. It starts at 0, so a new control paints as
                /// normal.
                /// </summary>
                private int _iType;

                /// <summary>
                /// Required designer variable.
                /// </summary>
                private System.ComponentModel.IContainer components = null;
                private Color   BackColor2 = Color.Gray;
       
		        #endregion 
        
        #region Constructor and Destructor

                /// <summary>
                /// Leaves Size, BackColor and AutoSize at the base CheckBox defaults, unlike the
                /// container overload.
                /// </summary>
                public ALU_CheckBox()
                    : base()
                {
                    InitializeComponent();
                }

                /// <summary>
                /// Adding the control to the container means the container disposes it along with
                /// its other components.
                /// </summary>
                public ALU_CheckBox(System.ComponentModel.IContainer container)
                    : base()
                {
                    ///
                    /// Required for Windows.Forms Class Composition Designer support
                    ///
                    container.Add(this);

                    //
                    // The InitializeComponent() call is required for Windows Forms designer support.
                    //
			        InitializeComponent();

                    this.Size = new Size(30, 50);

                    this.BackColor = Color.Blue;

                    // With AutoSize off, the control keeps the 30x50 size set above instead of
                    // resizing to fit its text.
                    this.AutoSize = false;
                }

                /// <summary>
                /// Clean up any resources being used.
                /// </summary>
                protected override void Dispose(bool disposing)
                {
                    // When disposing is false the call comes from finalization, so owned managed
                    // components are left alone and only the base cleanup runs.
                    if (disposing)
                    {
                        if (components != null)
                            components.Dispose();
                    }

                    base.Dispose(disposing);
                }


		        #endregion Constructors and Destructors

                #region EventMethod

                /// <summary>
                /// Does not call base.OnPaint, so the standard glyph and the Text are not drawn;
                /// the resource image is the only thing painted here.
                /// </summary>
                protected override void OnPaint(PaintEventArgs e)
                {
                    PaintBut(e);
                }

                protected void PaintBut(PaintEventArgs e)
                {
                    // The image is always drawn at a fixed 13x13 size at the top-left corner. On a
                    // 30x50 control, the rest of the client area gets nothing from this method.
                    Rectangle rectImage = new Rectangle(0, 0, 13, 13);

                    if (this.CheckState == CheckState.Checked)
                    {
                        //Checked
                        if (_iType == 0)//Normal
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_Checked_N, rectImage);
                        }
                        else if (_iType == 1)//Higlight
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_Checked_H, rectImage);
                        }
                        else if (_iType == 2)//Click
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_Checked_P, rectImage);
                        }
                        else//Disable
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_Checked_D, rectImage);
                        }
                    }
                    else if (this.CheckState == CheckState.Unchecked)
                    {
                        if (_iType == 0)//Normal
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_Uncheck_N, rectImage);
                        }
                        else if (_iType == 1)//Higlight
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_Uncheck_H, rectImage);
                        }
                        else if (_iType == 2)//Click
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_Uncheck_P, rectImage);
                        }
                        else//Disable
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_Uncheck_D, rectImage);
                        }
                    }
                    else
                    {
                        // This branch covers CheckState.Indeterminate, the only state that is
                        // neither Checked nor Unchecked.
                        if (_iType == 0)//Normal
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_part_N, rectImage);
                        }
                        else if (_iType == 1)//Higlight
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_part_H, rectImage);
                        }
                        else if (_iType == 2)//Click
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_part_P, rectImage);
                        }
                        else//Disable
                        {
                            e.Graphics.DrawImage(Resources.CheckBox_part_D, rectImage);
                        }
                    }
                }

                protected override void OnMouseEnter(EventArgs e)
                {
                    base.OnMouseEnter(e);
                    // Calling Invalidate after each state change queues a repaint, so the new
                    // image shows without waiting for another paint request.
                    _iType = 1;
                    this.Invalidate();
                }

                protected override void OnMouseLeave(EventArgs e)
                {
                    base.OnMouseLeave(e);
                    _iType = 0;
                    this.Invalidate();
                }

                protected override void OnMouseDown(MouseEventArgs mevent)
                {
                    base.OnMouseDown(mevent);
                    // Only the left button switches to the pressed image; other buttons keep the
                    // current visual state.
                    if (mevent.Button == MouseButtons.Left)
                    {
                        _iType = 2;
                        this.Invalidate();
                    }
                }

                protected override void OnEnabledChanged(EventArgs e)
                {
                    base.OnEnabledChanged(e);
                    // If the control is disabled, 3 falls into the final else branch of PaintBut
                    // and selects the disabled image for every check state. Enabling it again
                    // resets to the normal image.
                    _iType = this.Enabled ? 0 : 3;
                    this.Invalidate();
                }

                #endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
