/*
 * Looks up a stock item from a barcode and shows, in three read-only grids, its balance per
 * warehouse, its price list and per-unit prices worked out from one chosen price. Pressing Enter
 * or Tab in the barcode box resolves the barcode to StokId. StokBakiyeGetir and StokFiyatGetir
 * then fill the first two grids, and gridFiyat_CurrentCellChanged fills the third from the price
 * grid's current row. Changing the price grid's current cell reruns that last step. All three
 * queries take StokId as their parameter, and each result table is named "Table" to match the
 * table styles the grids' columns come from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using TerminalRenkBeden;
using TerminalRenkBeden.Helpers;
using MySql.Data.MySqlClient;

namespace TerminalRenkBeden.Forms
{
    public class FrmStokBakiye : FrmBase
    {
      
        private TextBox txtBarkod;
        private DataGrid gridBakiye;
        private DataGrid gridFiyat;
        private MainMenu mainMenu1;
        private MenuItem menuVazgec;
        private TextBox textBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGrid gridFiyatBirim;
        private System.Windows.Forms.Button btnGridGorunumFiyat;
        private System.Windows.Forms.Button btnGridGorunumFiyatBirim;
        private System.Windows.Forms.Button btnGridGorunumBakiye;
        /// <summary>
        /// Read from the XML settings in the constructor. StokBakiyeGetir and the connection opened
        /// in gridFiyat_CurrentCellChanged use it, while both price queries read the settings again
        /// themselves.
        /// </summary>
        string _connString = null;
        /// <summary>
        /// Zero after a lookup means the barcode matched no stock; txtBarkod_KeyDown then runs no
        /// query.
        /// </summary>
        int _stokId;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FrmStokBakiye()
        {
            // The connection string is read before InitializeComponent, so ConnString is already
            // set by the time the form's controls exist.
            ConnString = Dal.GetMySqlConnStringFromXml();

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Under Mono a DataGrid with no data source throws when it loses focus, so each grid
            // holds an empty table until the first lookup.
            gridBakiye.DataSource = new DataTable();
            gridFiyat.DataSource = new DataTable();
            gridFiyatBirim.DataSource = new DataTable();
        }

        public string ConnString
        {
            get
            {
                return _connString;
            }
            set { _connString = value; }
        }

        public int StokId
        {
            get { return _stokId; }
            set { _stokId = value; }
        }

        public void StokBakiyeGetir()
        {
            try
            {
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(@"
                select h.depokodu DEPOKODU,
                sum(h.girenmiktar) GIREN, 
                sum(h.cikanmiktar) CIKAN,
                SUM(h.GIRENMIKTAR-h.CIKANMIKTAR) BAKIYE,
                s.Cinsi
                from stokhareket h join stok s on s.id = @stokid where 
                ( h.harekettipi = 'S' or h.harekettipi = 'SM' ) 
                and h.stokid = @stokid
                GROUP BY h.DEPOKODU
                ORDER BY SUM(h.GIRENMIKTAR-h.CIKANMIKTAR), h.DEPOKODU", ConnString))
                {
                    TerminalRenkBeden.Helpers.MySql.AddParameter(adapter.SelectCommand, "stokid", StokId);

                    MySqlCommandBuilder cmdb = new MySqlCommandBuilder(adapter);

                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    // No new row, as in the other lists: an empty read-only grid would throw on entry.
                    ds.Tables[0].DefaultView.AllowNew = false;
                    // Each grid goes through SecimiKaldir right before a new table is bound to it,
                    // here and wherever else the form rebinds a grid.
                    SecimiKaldir(this.gridBakiye);
                    this.gridBakiye.DataSource = ds.Tables[0];

                    // The columns are built once in InitializeComponent, so a saved grid layout
                    // stays applied. Cinsi is read from the table, as the layout may reorder the
                    // grid's columns; the ERP's Latin-1 letters are mapped back as elsewhere.
                    this.textBox1.Text = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["Cinsi"].ToString().Utf() : "";
                }


            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                // Runs in finally, so the form repaints after a failed query too.
                this.Refresh();
            }
        }

        /// <summary>
        /// Fills the price grid from the stokfiyatlari stored procedure for StokId. On any failure
        /// the catch binds an empty table named "Table", which the caller sees as a view with no
        /// rows.
        /// </summary>
        public void StokFiyatGetir()
        {


            try
            {
                using (MySqlDataAdapter adapter =
                    new MySqlDataAdapter("call stokfiyatlari( @stokid );", Dal.GetMySqlConnStringFromXml()))
                {
                    TerminalRenkBeden.Helpers.MySql.AddParameter(adapter.SelectCommand, "stokid", StokId);

                    MySqlCommandBuilder cmdb = new MySqlCommandBuilder(adapter);

                    DataSet ds = new DataSet();
                    adapter.Fill(ds);



                    // The filter is set on the default view, which is what the grid shows and what
                    // gridFiyat_CurrentCellChanged indexes, so hidden purchase prices are not used
                    // to derive per-unit prices.
                    if (!Program.Kullanici.AlisFiyatiGor)
                        ds.Tables[0].DefaultView.RowFilter = "AlisSatisAciklama = 'Satis'";

                    DataTable dt = ds.Tables[0];
                    // Moves the five columns to the front in the style's order. If the procedure
                    // returns no column by one of these names, the lookup gives null, the call
                    // throws and the catch clears the grid.
                    dt.Columns["fiyataciklama"].SetOrdinal(0);
                    dt.Columns["fiyat"].SetOrdinal(1);
                    dt.Columns["birim"].SetOrdinal(2);
                    dt.Columns["dovizkodu"].SetOrdinal(3);
                    dt.Columns["alissatis"].SetOrdinal(4);

                    dt.DefaultView.AllowNew = false;
                    SecimiKaldir(this.gridFiyat);
                    this.gridFiyat.DataSource = dt;

                }


            }
            catch (Exception ex)
            {
                // The previous stock's prices go, so no per-unit price is worked out from them.
                SecimiKaldir(this.gridFiyat);
                this.gridFiyat.DataSource = new DataTable("Table");
                HandleException(ex);
            }
            finally
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Takes the fiyat of the current row in the price view and lists each unit of the item
        /// with that price divided by the unit's Carpan: a price of 120 with a Carpan of 12 shows
        /// 10. Besides grid events, txtBarkod_KeyDown calls it directly with null arguments once
        /// the price view has a row.
        /// </summary>
        private void gridFiyat_CurrentCellChanged(object sender, EventArgs e)
        {
            int rowindex = gridFiyat.CurrentRowIndex;
            DataTable dt = (DataTable)gridFiyat.DataSource;
            decimal fiyat = Convert.ToDecimal(dt.DefaultView[rowindex]["fiyat"]);

            if (dt != null)
            {
                using (MySqlConnection con = new MySqlConnection(ConnString))
                {
                    try
                    {
                        con.Open();
                        using (MySqlDataAdapter adapter =
                            new MySqlDataAdapter(
                            @" 
select 
  `stokbirimtablosu`.birim,
  @fiyat / `stokbirimtablosu`.`Carpan` Fiyat
  
from `stokbirimtablosu`
where stokid = @stokid", Dal.GetMySqlConnStringFromXml()))
                        {
                            TerminalRenkBeden.Helpers.MySql.AddParameter(adapter.SelectCommand, "stokid", StokId);
                            TerminalRenkBeden.Helpers.MySql.AddParameter(adapter.SelectCommand, "fiyat", fiyat);

                            MySqlCommandBuilder cmdb = new MySqlCommandBuilder(adapter);

                            DataSet ds = new DataSet();
                            adapter.Fill(ds);


                            DataTable dt1 = ds.Tables[0];

                            // Unit names go through the same Utf mapping used for Cinsi before
                            // they are bound.
                            foreach (DataRow row in dt1.Rows)
                            {
                                row[0] = TerminalRenkBeden.Helpers.MySql.Utf(row[0].ToString());
                            }

                            dt1.DefaultView.AllowNew = false;
                            SecimiKaldir(this.gridFiyatBirim);
                            this.gridFiyatBirim.DataSource = dt1;

                        }
                    }
                    catch (Exception ex)
                    {

                        // Reported here with error code 007: as the grid's own event this handler
                        // has no caller to catch it.
                        HandleException(new Exception("Hata Kodu - 007 : Barkod Bilgisine Ait Stok Okunamadı! ", ex));
                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs the lookup on Enter or Tab only; any other key is left to the text box. An empty
        /// barcode shows a message and returns with nothing changed.
        /// </summary>
        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                if (String.IsNullOrEmpty(txtBarkod.Text))
                {

                    MessageBox.Show("Barkod boş bırakılamaz!", "İşlem Başarısız",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

                    return;
                }


                try
                {

                    Cursor.Current = Cursors.WaitCursor;

                    // The grids are rebound only when a stock is found; for an unknown barcode
                    // they keep showing the previous item.
                    this.StokId = DrarizaDal.BarkoddanStokIdGetir(txtBarkod.Text);

                    if (StokId != 0)
                    {

                        // Order matters: the per-unit step below reads gridFiyat's table, so it
                        // must run after StokFiyatGetir has rebound it. If StokFiyatGetir failed,
                        // its empty table has no rows and the else branch clears the per-unit
                        // grid.
                        StokBakiyeGetir();
                        StokFiyatGetir();

                        // Counted on the view: a user without AlisFiyatiGor may see no row.
                        if (((DataTable)gridFiyat.DataSource).DefaultView.Count > 0)
                        {
                            gridFiyat_CurrentCellChanged(null, null);
                        }
                        else
                        {
                            // No price: no per-unit prices either. The empty table takes the style's
                            // name, "Table": under Mono a table of another name clears its columns.
                            SecimiKaldir(gridFiyatBirim);
                            gridFiyatBirim.DataSource = new DataTable("Table");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Bu barkoda ait stok yok!", "Hata!",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }

                    // Cleared only when no exception escapes, so a barcode whose lookup throws
                    // stays in the box to be tried again.
                    txtBarkod.Text = "";

                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                finally
                {
                    // Restored in finally so the wait cursor does not stay after an error.
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Each star button passes its grid to the base form's GridGorunumAyarla and then calls
        /// GridGorunumAyarlariniYukle, reporting failures through HandleException.
        /// </summary>
        private void btnGridGorunumBakiye_Click(object sender, EventArgs e)
        {
            try
            {
                GridGorunumAyarla(this, gridBakiye);
                GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void btnGridGorunumFiyat_Click(object sender, EventArgs e)
        {
            try
            {
                GridGorunumAyarla(this, gridFiyat);
                GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }
        private void btnGridGorunumFiyatBirim_Click(object sender, EventArgs e)
        {
            try
            {
                GridGorunumAyarla(this, gridFiyatBirim);
                GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.gridBakiye = new System.Windows.Forms.DataGrid();
            this.gridFiyat = new System.Windows.Forms.DataGrid();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnGridGorunumFiyat = new System.Windows.Forms.Button();
            this.btnGridGorunumFiyatBirim = new System.Windows.Forms.Button();
            this.btnGridGorunumBakiye = new System.Windows.Forms.Button();
            this.gridFiyatBirim = new System.Windows.Forms.DataGrid();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtBarkod
            // 
            this.txtBarkod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBarkod.Location = new System.Drawing.Point(3, 8);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(232, 23);
            this.txtBarkod.TabIndex = 0;
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // gridBakiye
            // 
            this.gridBakiye.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridBakiye.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.gridBakiye.Location = new System.Drawing.Point(3, 64);
            this.gridBakiye.Name = "gridBakiye";
            this.gridBakiye.ReadOnly = true;
            this.gridBakiye.Size = new System.Drawing.Size(232, 84);
            this.gridBakiye.TabIndex = 2;
            // The three grids' columns; "Table" is the name adapter.Fill gives each result table.
            DataGridTableStyle styleBakiye = new DataGridTableStyle { MappingName = "Table" };
            styleBakiye.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "DEPOKODU", HeaderText = "DEPOKODU", Width = 40 });
            styleBakiye.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "GIREN", HeaderText = "GIREN", Width = 30 });
            styleBakiye.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "CIKAN", HeaderText = "CIKAN", Width = 30 });
            styleBakiye.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "BAKIYE", HeaderText = "BAKIYE", Width = 30 });
            styleBakiye.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Cinsi", HeaderText = "Cinsi", Width = 0 });
            this.gridBakiye.TableStyles.Add(styleBakiye);
            // 
            // gridFiyat
            // 
            this.gridFiyat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridFiyat.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.gridFiyat.Location = new System.Drawing.Point(3, 148);
            this.gridFiyat.Name = "gridFiyat";
            this.gridFiyat.ReadOnly = true;
            this.gridFiyat.Size = new System.Drawing.Size(232, 84);
            this.gridFiyat.TabIndex = 3;
            DataGridTableStyle styleFiyat = new DataGridTableStyle { MappingName = "Table" };
            styleFiyat.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "fiyataciklama", HeaderText = "Açıklama", Width = 60 });
            styleFiyat.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "fiyat", HeaderText = "Fiyat", Width = 50 });
            styleFiyat.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "birim", HeaderText = "Birim", Width = 40 });
            styleFiyat.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "dovizkodu", HeaderText = "Döviz", Width = 35 });
            styleFiyat.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "alissatis", HeaderText = "A/S", Width = 25 });
            this.gridFiyat.TableStyles.Add(styleFiyat);
            this.gridFiyat.CurrentCellChanged += new System.EventHandler(this.gridFiyat_CurrentCellChanged);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		| System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.SystemColors.Info;
            this.textBox1.Location = new System.Drawing.Point(3, 32);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(232, 30);
            this.textBox1.TabIndex = 4;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.btnGridGorunumFiyat);
            this.panel3.Controls.Add(this.btnGridGorunumFiyatBirim);
            this.panel3.Controls.Add(this.btnGridGorunumBakiye);
            this.panel3.Controls.Add(this.textBox1);
            this.panel3.Controls.Add(this.txtBarkod);
            this.panel3.Controls.Add(this.gridBakiye);
            this.panel3.Controls.Add(this.gridFiyat);
            this.panel3.Controls.Add(this.gridFiyatBirim);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 365);
            // 
            // btnGridGorunumFiyat
            // 
            this.btnGridGorunumFiyat.Location = new System.Drawing.Point(3, 148);
            this.btnGridGorunumFiyat.Name = "btnGridGorunumFiyat";
            this.btnGridGorunumFiyat.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunumFiyat.TabIndex = 7;
            this.btnGridGorunumFiyat.Text = "*";
            this.btnGridGorunumFiyat.Click += new System.EventHandler(this.btnGridGorunumFiyat_Click);
            // 
            // btnGridGorunumFiyatBirim
            // 
            this.btnGridGorunumFiyatBirim.Location = new System.Drawing.Point(3, 232);
            this.btnGridGorunumFiyatBirim.Name = "btnGridGorunumFiyatBirim";
            this.btnGridGorunumFiyatBirim.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunumFiyatBirim.TabIndex = 6;
            this.btnGridGorunumFiyatBirim.Text = "*";
            this.btnGridGorunumFiyatBirim.Click += new System.EventHandler(this.btnGridGorunumFiyatBirim_Click);
            // 
            // btnGridGorunumBakiye
            // 
            this.btnGridGorunumBakiye.Location = new System.Drawing.Point(3, 64);
            this.btnGridGorunumBakiye.Name = "btnGridGorunumBakiye";
            this.btnGridGorunumBakiye.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunumBakiye.TabIndex = 5;
            this.btnGridGorunumBakiye.Text = "*";
            this.btnGridGorunumBakiye.Click += new System.EventHandler(this.btnGridGorunumBakiye_Click);
            // 
            // gridFiyatBirim
            // 
            this.gridFiyatBirim.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridFiyatBirim.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.gridFiyatBirim.Location = new System.Drawing.Point(3, 232);
            this.gridFiyatBirim.Name = "gridFiyatBirim";
            this.gridFiyatBirim.ReadOnly = true;
            this.gridFiyatBirim.Size = new System.Drawing.Size(232, 84);
            this.gridFiyatBirim.TabIndex = 4;
            DataGridTableStyle styleFiyatBirim = new DataGridTableStyle { MappingName = "Table" };
            styleFiyatBirim.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "birim", HeaderText = "Birim", Width = 60 });
            styleFiyatBirim.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Fiyat", HeaderText = "Fiyat", Width = 60 });
            this.gridFiyatBirim.TableStyles.Add(styleFiyatBirim);
            // 
            // FrmStokBakiye
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 365);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmStokBakiye";
            this.Text = "Stok Bakiye / Fiyat";
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}
