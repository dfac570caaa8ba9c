namespace Seagull.Text.Symbols
{
    partial class SymbolForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private System.Windows.Forms.TableLayoutPanel formTableLayout;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button insertButton;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage symbolsPage;
        private System.Windows.Forms.TableLayoutPanel symbolsTableLayout;
        private System.Windows.Forms.TabPage controlCharPage;
        private System.Windows.Forms.TableLayoutPanel fontTableLayout;
        private System.Windows.Forms.Label fontNameLabel;

        private System.Windows.Forms.ComboBox subSetComboBox;
        private System.Windows.Forms.Label subsetNameLabel;
        private System.Windows.Forms.ComboBox fontComboBox;
        private System.Windows.Forms.TableLayoutPanel characetrInfoTableLayout;
        private System.Windows.Forms.Label characterCodeLabel;
        private System.Windows.Forms.TextBox characterCodeTextBox;
        private CharacterMapControl characterMap;
        private RecentCharacterControl recentCharacterMap;
        private System.Windows.Forms.Label charNameLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ColumnHeader character;
        private System.Windows.Forms.ColumnHeader characterName;
        private System.Windows.Forms.ColumnHeader characterHexValue;
        private System.Windows.Forms.ColumnHeader characterAsciiValue;
        private System.Windows.Forms.Label label1; //Asking user to double click to insert character into document
        private System.Windows.Forms.TableLayoutPanel buttonTableLayout;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.ComboBox sizeComboBox;
        private System.Windows.Forms.Label sizeLabel;
        private ControlCharacterListView controlCharacterListView;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolForm));
            this.formTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.symbolsPage = new System.Windows.Forms.TabPage();
            this.symbolsTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.fontTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.fontNameLabel = new System.Windows.Forms.Label();
            this.subSetComboBox = new System.Windows.Forms.ComboBox();
            this.subsetNameLabel = new System.Windows.Forms.Label();
            this.fontComboBox = new System.Windows.Forms.ComboBox();
            this.characetrInfoTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.characterCodeLabel = new System.Windows.Forms.Label();
            this.characterCodeTextBox = new System.Windows.Forms.TextBox();
            this.charNameLabel = new System.Windows.Forms.Label();
            this.controlCharPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.closeButton = new System.Windows.Forms.Button();
            this.insertButton = new System.Windows.Forms.Button();
            this.sizeComboBox = new System.Windows.Forms.ComboBox();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.characterMap = new Seagull.Text.Symbols.CharacterMapControl();
            this.controlCharacterListView = new Seagull.Text.Symbols.ControlCharacterListView();
            this.character = new System.Windows.Forms.ColumnHeader();
            this.characterName = new System.Windows.Forms.ColumnHeader();
            this.characterHexValue = new System.Windows.Forms.ColumnHeader();
            this.characterAsciiValue = new System.Windows.Forms.ColumnHeader();
            this.recentCharacterMap = new Seagull.Text.Symbols.RecentCharacterControl();
            this.formTableLayout.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.symbolsPage.SuspendLayout();
            this.symbolsTableLayout.SuspendLayout();
            this.fontTableLayout.SuspendLayout();
            this.characetrInfoTableLayout.SuspendLayout();
            this.controlCharPage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.buttonTableLayout.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // formTableLayout
            // 
            resources.ApplyResources(this.formTableLayout, "formTableLayout");
            this.formTableLayout.Controls.Add(this.tabControl1, 0, 0);
            this.formTableLayout.Controls.Add(this.label1, 0, 1);
            this.formTableLayout.Controls.Add(this.recentCharacterMap, 0, 2);
            this.formTableLayout.Controls.Add(this.buttonTableLayout, 0, 3);
            this.formTableLayout.Name = "formTableLayout";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.symbolsPage);
            this.tabControl1.Controls.Add(this.controlCharPage);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // symbolsPage
            // 
            this.symbolsPage.Controls.Add(this.symbolsTableLayout);
            resources.ApplyResources(this.symbolsPage, "symbolsPage");
            this.symbolsPage.Name = "symbolsPage";
            this.symbolsPage.UseVisualStyleBackColor = true;
            // 
            // symbolsTableLayout
            // 
            resources.ApplyResources(this.symbolsTableLayout, "symbolsTableLayout");
            this.symbolsTableLayout.Controls.Add(this.fontTableLayout, 0, 0);
            this.symbolsTableLayout.Controls.Add(this.characterMap, 0, 1);
            this.symbolsTableLayout.Controls.Add(this.characetrInfoTableLayout, 0, 2);
            this.symbolsTableLayout.Name = "symbolsTableLayout";
            // 
            // fontTableLayout
            // 
            resources.ApplyResources(this.fontTableLayout, "fontTableLayout");
            this.fontTableLayout.Controls.Add(this.fontNameLabel, 0, 0);
            this.fontTableLayout.Controls.Add(this.subSetComboBox, 3, 0);
            this.fontTableLayout.Controls.Add(this.subsetNameLabel, 2, 0);
            this.fontTableLayout.Controls.Add(this.fontComboBox, 1, 0);
            this.fontTableLayout.Name = "fontTableLayout";
            // 
            // fontNameLabel
            // 
            resources.ApplyResources(this.fontNameLabel, "fontNameLabel");
            this.fontNameLabel.Name = "fontNameLabel";
            // 
            // subSetComboBox
            // 
            resources.ApplyResources(this.subSetComboBox, "subSetComboBox");
            this.subSetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subSetComboBox.FormattingEnabled = true;
            this.subSetComboBox.Name = "subSetComboBox";
            this.subSetComboBox.SelectedIndexChanged += new System.EventHandler(this.subSetComboBox_SelectedIndexChanged);
            // 
            // subsetNameLabel
            // 
            resources.ApplyResources(this.subsetNameLabel, "subsetNameLabel");
            this.subsetNameLabel.Name = "subsetNameLabel";
            // 
            // fontComboBox
            // 
            resources.ApplyResources(this.fontComboBox, "fontComboBox");
            this.fontComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.fontComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.fontComboBox.DisplayMember = "Name";
            this.fontComboBox.FormattingEnabled = true;
            this.fontComboBox.Name = "fontComboBox";
            this.fontComboBox.ValueMember = "Name";
            this.fontComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.fontComboBox_Validating);
            this.fontComboBox.SelectedIndexChanged += new System.EventHandler(this.fontComboBox_SelectedIndexChanged);
            // 
            // characetrInfoTableLayout
            // 
            resources.ApplyResources(this.characetrInfoTableLayout, "characetrInfoTableLayout");
            this.characetrInfoTableLayout.Controls.Add(this.characterCodeLabel, 1, 0);
            this.characetrInfoTableLayout.Controls.Add(this.characterCodeTextBox, 2, 0);
            this.characetrInfoTableLayout.Controls.Add(this.charNameLabel, 0, 0);
            this.characetrInfoTableLayout.Name = "characetrInfoTableLayout";
            // 
            // characterCodeLabel
            // 
            resources.ApplyResources(this.characterCodeLabel, "characterCodeLabel");
            this.characterCodeLabel.BackColor = System.Drawing.Color.Transparent;
            this.characterCodeLabel.Name = "characterCodeLabel";
            // 
            // characterCodeTextBox
            // 
            resources.ApplyResources(this.characterCodeTextBox, "characterCodeTextBox");
            this.characterCodeTextBox.Name = "characterCodeTextBox";
            this.characterCodeTextBox.TextChanged += new System.EventHandler(this.characterCodeTextBox_TextChanged);
            // 
            // charNameLabel
            // 
            resources.ApplyResources(this.charNameLabel, "charNameLabel");
            this.charNameLabel.Name = "charNameLabel";
             // 
             // controlCharPage
             // 
            this.controlCharPage.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.controlCharPage, "controlCharPage");
            this.controlCharPage.Name = "controlCharPage";
            this.controlCharPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.controlCharacterListView, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Name = "label1";
            // 
            // buttonTableLayout
            // 
            resources.ApplyResources(this.buttonTableLayout, "buttonTableLayout");
            this.buttonTableLayout.Controls.Add(this.flowLayoutPanel2, 2, 0);
            this.buttonTableLayout.Controls.Add(this.sizeComboBox, 1, 0);
            this.buttonTableLayout.Controls.Add(this.sizeLabel, 0, 0);
            this.buttonTableLayout.Name = "buttonTableLayout";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.closeButton);
            this.flowLayoutPanel2.Controls.Add(this.insertButton);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // insertButton
            // 
            resources.ApplyResources(this.insertButton, "insertButton");
            this.insertButton.Name = "insertButton";
            this.insertButton.UseVisualStyleBackColor = true;
            this.insertButton.Click += new System.EventHandler(this.insertButton_Click);
            // 
            // sizeComboBox
            // 
            resources.ApplyResources(this.sizeComboBox, "sizeComboBox");
            this.sizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sizeComboBox.FormattingEnabled = true;
            this.sizeComboBox.Name = "sizeComboBox";
            this.sizeComboBox.SelectedIndexChanged += new System.EventHandler(this.sizeComboBox_SelectedIndexChanged);
            // 
            // sizeLabel
            // 
            resources.ApplyResources(this.sizeLabel, "sizeLabel");
            this.sizeLabel.Name = "sizeLabel";
            // 
            // characterMap
            // 
            this.characterMap.CellSize = 32;
            this.characterMap.DisplayFont = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            resources.ApplyResources(this.characterMap, "characterMap");
            this.characterMap.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.characterMap.HasFocus = true;
            this.characterMap.Name = "characterMap";
            this.characterMap.SelectedCharacterValue = 32;
            this.characterMap.UserSelect += new System.EventHandler(this.characterMap_UserSelect);
            this.characterMap.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.characterMap_MouseDoubleClick);
            this.characterMap.Enter += new System.EventHandler(this.characterMap_Enter);
            // 
            // controlCharacterListView
            // 
            this.controlCharacterListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.character,
            this.characterName,
            this.characterHexValue,
            this.characterAsciiValue});
            resources.ApplyResources(this.controlCharacterListView, "controlCharacterListView");
            this.controlCharacterListView.FullRowSelect = true;
            this.controlCharacterListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.controlCharacterListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items6"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items7"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items8"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items9"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items10"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items11"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items12"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items13"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items14"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items15"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items16"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items17"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items18"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items19"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items20"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items21"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items22"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items23"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items24"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items25"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items26"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items27"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items28"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items29"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items30"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("controlCharacterListView.Items31")))});
            this.controlCharacterListView.MultiSelect = false;
            this.controlCharacterListView.Name = "controlCharacterListView";
            this.controlCharacterListView.ShowGroups = false;
            this.controlCharacterListView.UseCompatibleStateImageBehavior = false;
            this.controlCharacterListView.View = System.Windows.Forms.View.Details;
            this.controlCharacterListView.Resize += new System.EventHandler(this.listView1_Resize);
            this.controlCharacterListView.SelectedIndexChanged += new System.EventHandler(this.controlCharacterListView_SelectedIndexChanged);
            this.controlCharacterListView.DoubleClick += new System.EventHandler(this.controlCharacterListView_DoubleClick);
            // 
            // character
            // 
            resources.ApplyResources(this.character, "character");
            // 
            // characterName
            // 
            resources.ApplyResources(this.characterName, "characterName");
            // 
            // characterHexValue
            // 
            resources.ApplyResources(this.characterHexValue, "characterHexValue");
            // 
            // characterAsciiValue
            // 
            resources.ApplyResources(this.characterAsciiValue, "characterAsciiValue");
            // 
            // recentCharacterMap
            // 
            this.recentCharacterMap.AllowedControlCharacters = Seagull.Text.Symbols.SymbolForm.AllowedControlCharactersEnum.All;
            this.recentCharacterMap.BackColor = System.Drawing.SystemColors.Control;
            this.recentCharacterMap.CellSize = 32;
            this.recentCharacterMap.CharacterMap = this.characterMap;
            resources.ApplyResources(this.recentCharacterMap, "recentCharacterMap");
            this.recentCharacterMap.HasFocus = false;
            this.recentCharacterMap.MyProperty = 0;
            this.recentCharacterMap.Name = "recentCharacterMap";
            this.recentCharacterMap.ReadOnly = false;
            this.recentCharacterMap.SymbolsOnly = false;
            this.recentCharacterMap.UserSelect += new System.EventHandler(this.recentCharacterMap_UserSelect);
            this.recentCharacterMap.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.recentCharacterMap_MouseDoubleClick);
            this.recentCharacterMap.Enter += new System.EventHandler(this.recentCharacterMap_Enter);
            // 
            // SymbolForm
            // 
            this.AcceptButton = this.insertButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.formTableLayout);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SymbolForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.VisibleChanged += new System.EventHandler(this.SymbolForm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SymbolForm_FormClosing);
            this.formTableLayout.ResumeLayout(false);
            this.formTableLayout.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.symbolsPage.ResumeLayout(false);
            this.symbolsTableLayout.ResumeLayout(false);
            this.symbolsTableLayout.PerformLayout();
            this.fontTableLayout.ResumeLayout(false);
            this.fontTableLayout.PerformLayout();
            this.characetrInfoTableLayout.ResumeLayout(false);
            this.characetrInfoTableLayout.PerformLayout();
            this.controlCharPage.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.buttonTableLayout.ResumeLayout(false);
            this.buttonTableLayout.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
