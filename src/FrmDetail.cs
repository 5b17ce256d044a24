/*
 * Shows one stock card's detail in two modes, pictures (mode 0) and description (mode 1), each
 * fetched as an XML DETAILS request through phCommSync. The tab buttons switch mode, reset the
 * position and reload; the arrow buttons call loadContent with a direction. loadContent builds the
 * request from the shared fields mode, current, count and skzID, sends it, then reads the DETAIL
 * reply back into those fields and the labels. Pictures that arrived whole are kept in buffer by
 * index, so on later browsing they show at once and the server can be asked to leave the image
 * out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Xml;
using System.IO;

using System.Drawing;
using System.Text;

namespace WelviVio
{
    public partial class FrmDetail : Form
    {
        /// <summary>
        /// Number of pictures as last reported by the server. It stays 0 until a picture reply
        /// arrives, and while it is 0 loadContent skips the buffer lookup.
        /// </summary>
        int count = 0;
        Configuration conf;
        phCommSync pc;
        int mode = 0;
        /// <summary>
        /// Zero-based index of the shown item as returned by the server; -1 means nothing has been
        /// shown yet in the current mode.
        /// </summary>
        int current = -1;
        int skzID;
        /// <summary>
        /// Decoded pictures keyed by their index, filled only when a picture arrived complete.
        /// </summary>
        Dictionary<int,Bitmap> buffer = new Dictionary<int,Bitmap>();

        public FrmDetail(Configuration conf, phCommSync pc, int skzID)
        {
            InitializeComponent();
            conf.StopAnimation(this);

            this.conf = conf;
            this.pc = pc;
            this.skzID = skzID;
            conf.resizeFonts(this);
            // Pictures is the starting mode (mode 0), so its tab caption starts bold.
            btnObrazky.Font = new Font("Tahoma", 10 * conf.fontRatio, FontStyle.Bold);
            btnPopis.Font = new Font("Tahoma", 10 * conf.fontRatio, FontStyle.Regular);
            // Loads the first picture; with count still 0 no buffer lookup happens.
            loadContent(1);
        }
          
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            // On NT-based Windows an on-screen keyboard program is started, trying TabTip first
            // and osk as a fallback. Otherwise conf.showKeyb is used and focus goes back to the
            // last focused control, and any failure of the cast to TextBox is ignored.
            if (Environment.OSVersion.ToString().Contains("NT"))
            {
                try
                {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                }
                catch
                {
                    try
                    {
                        System.Diagnostics.Process.Start("c:\\WINDOWS\\system32\\osk.exe", null);
                    }
                    catch { }
                }
            }
            else
            {
                conf.showKeyb();
                try
                {
                    ((TextBox)conf.lastFocused).Focus();
                }
                catch { }
            }
        }
        private void label8_Click(object sender, EventArgs e)
        {
            FrmDialog frmDialog = new FrmDialog(conf, conf.version, conf.server);
            frmDialog.ShowDialog();
            frmDialog.Dispose();
        }

        private void FrmDetail_Load(object sender, EventArgs e)
        {
            this.Location = conf.corner;
        }

        private void btnPopis_Click(object sender, EventArgs e)
        {
            lbText.Visible = true;
            lbPopis.Visible = pbObr.Visible = false;
            // Resetting current to -1 makes the request start the description from the beginning.
            mode = 1; current = -1;
            btnPopis.Font = new Font("Tahoma", 10 * conf.fontRatio, FontStyle.Bold);
            btnObrazky.Font = new Font("Tahoma", 10 * conf.fontRatio, FontStyle.Regular);
            loadContent(1);
        }

        private void btnObrazky_Click(object sender, EventArgs e)
        {
            lbText.Visible = false;
            lbPopis.Visible = pbObr.Visible = true;
            mode = 0;
            btnPopis.Font = new Font("Tahoma", 10 * conf.fontRatio, FontStyle.Regular);
            btnObrazky.Font = new Font("Tahoma", 10 * conf.fontRatio, FontStyle.Bold);

            current = -1;
            loadContent(1);
        }

        private void loadContent(int dir)
        {
            Dictionary<string, string> parametry = new Dictionary<string, string>();
            parametry.Add("TASK", "DETAILS");
            
            // Predicts the index the server will move to, so a buffered picture can be shown
            // before the request is sent. Example: count 5, current 4, dir 1 gives next 5, which
            // wraps to 0; current 0, dir 0 gives -1, which wraps to 4. A hit also adds NOIMG, so
            // the reply may carry no image.
            if (mode == 0 && count > 0 && buffer != null)
            {
                int next = current;
                if (dir == 1) next++;
                else next--;

                if (next == count) next = 0;
                if (next < 0) next = count-1;

                if (buffer.ContainsKey(next))
                {
                    pbObr.Image = buffer[next];
                    parametry.Add("NOIMG", true.ToString());
                }
            }

            parametry.Add("SKZID", skzID.ToString());
            parametry.Add("MODE", mode.ToString());
            // CURRENT is the index before moving; DIR tells which way to step.
            parametry.Add("CURRENT", current.ToString());
            parametry.Add("RATIOW", conf.ratio.Width.ToString());
            parametry.Add("RATIOH", conf.ratio.Height.ToString());
            parametry.Add("DIR", dir.ToString());
            
            
            XmlDocument doc = pc.getResponseXML(pc.convertToXml("REQUEST", parametry),true);
            // A missing reply, or one without a DETAIL element, leaves the form unchanged.
            if (doc == null) return;

            XmlNodeList fullNodeList = doc.GetElementsByTagName("DETAIL");
            if (fullNodeList.Count == 0) return;
            XmlNode node = fullNodeList[0];

            if (mode == 1)
            {
                lbText.Text = conf.getValue(node, "TEXT");
                lbCapt.Text = conf.getValue(node, "POPIS");
                current = conf.getValueInt(node, "CURRENT");
            }

            if (mode == 0)
            {
                current = conf.getValueInt(node, "CURRENT");
                count = conf.getValueInt(node, "COUNT");
                lbPopis.Text = conf.getValue(node, "POPIS");
                // With no pictures the counter shows 0/0 and the rest of the reply is skipped.
                if (count == 0)
                {
                    lbCapt.Text = "0/0";
                    return;
                }
                int imgLng = conf.getValueInt(node, "IMGLNG");
                // The counter is one-based, e.g. current 2 with count 5 shows 3/5.
                lbCapt.Text = (current + 1).ToString() + '/' + count.ToString();
                string img = conf.getValue(node, "IMG");

                // An empty IMG, as when NOIMG was sent, keeps the buffered picture already set
                // above.
                if (img != "")
                {
                    // Each character of the IMG string becomes one byte through code page 437, and
                    // those bytes are decoded as an image. If decoding fails the error is ignored
                    // and the previous picture stays.
                    byte[] icv = Encoding.GetEncoding(437).GetBytes(img);
                    MemoryStream ms = new MemoryStream(icv);
                    try
                    {
                        Bitmap bitmap = new Bitmap(ms);
                        pbObr.Image = bitmap;
                        // IMGLNG is compared with the byte count so that only a picture received
                        // whole is cached.
                        if (imgLng == icv.Length)
                        {
                            buffer[current] = bitmap;
                        }
                    }
                    catch { }
                }
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            loadContent(1);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            
            // Any value other than 1 makes loadContent step backward.
            loadContent(0);
        }

        
    }
}
