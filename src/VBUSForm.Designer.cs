using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TypeC_Monitor
{
    partial class VBUSForm
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox WavePic;
        private System.Windows.Forms.ToolStrip toolStripVBUS;
        private System.Windows.Forms.ToolStripButton toolStripButton1;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">Managed 資源應該要被處置則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VBUSForm));
            this.WavePic = new System.Windows.Forms.PictureBox();
            this.toolStripVBUS = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.WavePic)).BeginInit();
            this.toolStripVBUS.SuspendLayout();
            this.SuspendLayout();
            // 
            // WavePic
            // 
            this.WavePic.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.WavePic.Location = new System.Drawing.Point(0, 29);
            this.WavePic.Name = "WavePic";
            this.WavePic.Size = new System.Drawing.Size(678, 476);
            this.WavePic.TabIndex = 0;
            this.WavePic.TabStop = false;
            this.WavePic.Paint += new System.Windows.Forms.PaintEventHandler(this.WavePic_Paint);
            this.WavePic.MouseEnter += new System.EventHandler(this.WavePic_MouseEnter);
            this.WavePic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WavePic_MouseMove);
            // 
            // toolStripVBUS
            // 
            this.toolStripVBUS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1});
            this.toolStripVBUS.Location = new System.Drawing.Point(0, 0);
            this.toolStripVBUS.Name = "toolStripVBUS";
            this.toolStripVBUS.Size = new System.Drawing.Size(678, 33);
            this.toolStripVBUS.TabIndex = 1;
            this.toolStripVBUS.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = global::TypeC_Monitor.Properties.Resources.btncheckoff5;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(133, 30);
            this.toolStripButton1.Text = "Zoom";
            this.toolStripButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripButton1.ToolTipText = "Zoom In/Out";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // VBUSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 505);
            this.Controls.Add(this.toolStripVBUS);
            this.Controls.Add(this.WavePic);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "VBUSForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VBUS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VBUSForm_FormClosing);
            this.Load += new System.EventHandler(this.VBUSForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.WavePic)).EndInit();
            this.toolStripVBUS.ResumeLayout(false);
            this.toolStripVBUS.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
