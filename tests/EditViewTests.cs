using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InsertLabel.Tests
{
    public class EditViewTests
    {
        public EditViewTests()
        {
            TestSupport.Folders();
        }

        private static FormSearch OpenSearch(Ui ui, string menu, string key, string replace = "")
        {
            ui.Click(menu);
            FormSearch search = ui.Form.OwnedForms.OfType<FormSearch>().Last();
            Ui.Get<TextBox>(search, "txtSearch").Text = key;
            Ui.Get<TextBox>(search, "txtReplace").Text = replace;
            return search;
        }

        [Fact]
        public void SearchWrapsAndReportsMissingKey()
        {
            Ui.Run(ui =>
            {
                ui.Open(TestSupport.CopySample("sample.xdw"));
                ui.Grid.Rows.Add(3, "第2章");
                ui.Grid.CurrentCell = ui.Grid[1, 1];
                FormSearch search = OpenSearch(ui, "menuSearch", "章");
                Ui.Get<Button>(search, "btnSearch").PerformClick();
                // 最後のセルの先は先頭に戻る
                Assert.Equal(0, ui.Grid.CurrentCell.RowIndex);
                Assert.Equal(1, ui.Grid.CurrentCell.ColumnIndex);
                Assert.Equal(2, ui.Get<AxDWCTRLLib.AxDwCtrl>("dwViewer").Page);
                Ui.Get<TextBox>(search, "txtSearch").Text = "なし";
                Ui.Get<Button>(search, "btnSearch").PerformClick();
                Assert.Equal(new[] { CommonMessage.MsgDataNotFound }, ui.Messages);
                Assert.False(Ui.Get<Button>(search, "btnReplace").Enabled);
            });
        }

        [Fact]
        public void ReplaceAllCountsWritableMatches()
        {
            Ui.Run(ui =>
            {
                ui.Open(TestSupport.CopySample("sample.xdw"));
                ui.Grid.Rows.Add(3, "第2章 第3章");
                ui.Grid.Rows.Add(4, "付録");
                ui.Grid.Rows.Add(5, "第4章");
                ui.Grid.Rows[3].Cells[1].ReadOnly = true;
                FormSearch search = OpenSearch(ui, "menuReplace", "第", "Chapter ");
                Ui.Get<Button>(search, "btnReplaceAll").PerformClick();
                Assert.Equal(new[] { "2" + CommonMessage.MsgReplaced }, ui.Messages);
                Assert.Equal(new object[] { "Chapter 1章", "Chapter 2章 Chapter 3章", "付録", "第4章" }, ui.Rows().Select(r => r.Item2));
            });
        }

        [Fact]
        public void CopyAndPasteBlocks()
        {
            Ui.Run(ui =>
            {
                ui.Open(TestSupport.CopySample("sample.xdw"));
                Clipboard.SetText("3\t\"一行目\n\"\"二\"\"行目\"\r\n4\t付録\r\n");
                ui.Grid.ClearSelection();
                ui.Grid[0, 0].Selected = true;
                ui.Click("menuPaste");
                Assert.Equal(new[] { "3|一行目\r\n\"二\"行目", "4|付録" }, ui.Rows().Select(r => r.Item1 + "|" + r.Item2));

                // 範囲が違えば確かめる、ひとつの矩形でなければ拒む
                ui.Grid.ClearSelection();
                ui.Grid[1, 0].Selected = true;
                ui.Grid[1, 1].Selected = true;
                ui.Answer = text => DialogResult.No;
                ui.Click("menuPaste");
                ui.Grid[0, 0].Selected = true;
                ui.Click("menuCopy");
                Assert.Equal(new[] { CommonMessage.MsgNotSameExtent, CommonMessage.MsgMultiSelectErr }, ui.Messages);

                ui.Grid.ClearSelection();
                ui.Grid[1, 0].Selected = true;
                ui.Grid[1, 1].Selected = true;
                ui.Click("menuCopy");
                Assert.Equal("\"一行目\n\"\"二\"\"行目\"\r\n付録\r\n", Clipboard.GetText());
            });
        }

        [Fact]
        public void ZoomAndPositionAreKeptInSettingsFile()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            Ui.Run(ui =>
            {
                ui.Open(doc);
                ToolStripMenuItem view = ui.Get<ToolStripMenuItem>("menuView");
                view.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "200%").PerformClick();
                ui.Get<ToolStripMenuItem>("menuPosition").DropDownItems[3].PerformClick();
                ui.Form.Close();
            });
            string conf = File.ReadAllText(CommonValue.Instance.ConfFileName);
            Assert.Contains("Viewer Zoom % SpecificZoom", conf);
            Assert.Contains("Viewer ZoomValue % 200", conf);
            Assert.Contains("Viewer PagePosition % BottomRight", conf);

            // 設定ファイルから読み直して次に開いたとき
            ParameterManager.Instance.SetParameter("Viewer ZoomValue", "17");
            Assert.True(ParameterManager.Instance.LoadFile(CommonValue.Instance.ConfFileName));
            Ui.Run(ui =>
            {
                ui.Open(doc);
                AxDWCTRLLib.AxDwCtrl viewer = ui.Get<AxDWCTRLLib.AxDwCtrl>("dwViewer");
                Assert.Equal(new[] { 2, 200, 3 }, new[] { viewer.ZoomMode, viewer.ZoomPercent, viewer.ViewCorner });
                ui.Get<ToolStripMenuItem>("menuZoomPage").PerformClick();
                Assert.Equal(1, viewer.ZoomMode);
            });
        }
    }
}
