using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace InsertLabel.Tests
{
    public class InsertLabelTests
    {
        public InsertLabelTests()
        {
            TestSupport.Folders();
            CommonValue.Instance.ProductLicense = LicenseKind.Illegal;
        }

        private static BackgroundWorker NewWorker()
        {
            return new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        }

        private static InsertLabelHelper Insert(string doc, string csv, BackgroundWorker worker, LabelSetting setting = null)
        {
            InsertLabelHelper helper = new InsertLabelHelper { Setting = setting ?? new LabelSetting(), InputCsv = csv, OriginalDWFile = doc };
            DoWorkEventArgs e = new DoWorkEventArgs(null);
            helper.InsertLabel(ref worker, ref e);
            return helper;
        }

        private static List<RabelValue> Read(string file)
        {
            string msg = "";
            ArrayList list = new LabelManager().ReadLabelText(file, ref msg);
            Assert.NotNull(list);
            return list.Cast<RabelValue>().ToList();
        }

        [Fact]
        public void InsertsLabelsIntoCopyReplacingOurEarlierLabels()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            string csv = TestSupport.WriteCsv("1,表紙\r\n\r\n3,\"第2章, \"\"概要\"\"\"\r\n");
            List<int> progress = new List<int>();
            BackgroundWorker worker = NewWorker();
            worker.ProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);

            InsertLabelHelper helper = Insert(doc, csv, worker);

            string expected = Path.Combine(Path.GetDirectoryName(doc), "sample-ラベル挿入.xdw");
            Assert.Equal(expected, helper.DWFile.Replace('\\', '/'));
            List<RabelValue> labels = Read(expected);
            Assert.Equal(new[] { 1, 3 }, labels.Select(l => l.Page));
            Assert.Equal(new[] { "表紙", "第2章, \"概要\"" }, labels.Select(l => l.Value));
            Assert.Equal(new[] { 50, 100 }, progress);
            // 元の文書はそのまま（ページ2の既存ラベルが残っている）
            Assert.Equal(2, Read(doc).Single().Page);

            // 右端に縦に並ぶ、中サイズ、ほかの付箋は残る
            XElement[] pages = XDocument.Load(expected).Root.Elements("page").ToArray();
            XElement first = pages[0].Elements("annotation").Last();
            Assert.Equal(new[] { "19500", "0", "1500", "800" }, new[] { "x", "y", "width", "height" }.Select(a => (string)first.Attribute(a)));
            Assert.Equal("1000", (string)pages[2].Element("annotation").Attribute("y"));
            Assert.Equal(2, pages[0].Elements("annotation").Count());
            Assert.Empty(pages[1].Elements("annotation"));
        }

        [Fact]
        public void OneLabelManagerInsertsOnlyEachFilesOwnLabels()
        {
            LabelManager manager = new LabelManager();
            string msg = "";
            string first = TestSupport.CopySample("sample.xdw"), second = TestSupport.CopySample("sample.xdw");
            Assert.Equal(0, manager.InsertLabel(first, new LabelArgs(), new ArrayList { new LabelTextValue(1, "a") }, ref msg, NewWorker()));
            Assert.Equal(0, manager.InsertLabel(second, new LabelArgs(), new ArrayList { new LabelTextValue(3, "b") }, ref msg, NewWorker()));
            Assert.Equal(new[] { 3 }, Read(second).Select(l => l.Page));
            Assert.Equal("0", (string)XDocument.Load(second).Root.Elements("page").ElementAt(2).Element("annotation").Attribute("y"));
        }

        [Fact]
        public void TopPositionSizeAndColoursReachTheLabel()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            LabelSetting setting = new LabelSetting { StickPosition = StickPositionSet.top, LabelSize = LabelSizeSet.ExLarge, LabelColorIndex = 3, LineColorIndex = 9, FontSizeIndex = 0 };
            InsertLabelHelper helper = Insert(doc, TestSupport.WriteCsv("2,a\r\n4,b\r\n"), NewWorker(), setting);

            XElement[] pages = XDocument.Load(helper.DWFile).Root.Elements("page").ToArray();
            XElement label = pages[3].Element("annotation");
            Assert.Equal(new[] { "2700", "0", "2500", "1200" }, new[] { "x", "y", "width", "height" }.Select(a => (string)label.Attribute(a)));
            Func<XElement, string, string> attr = (e, n) => e.Elements("attribute").Single(a => (string)a.Attribute("name") == n).Value;
            Assert.Equal(0x64FFFF.ToString(), attr(label, "%FillColor"));
            XElement frame = label.Elements("annotation").First();
            Assert.Equal(0x0000ff.ToString(), attr(frame, "%BorderColor"));
            Assert.Equal("60", attr(label.Elements("annotation").Last(), "%FontSize"));
        }

        [Fact]
        public void BadCsvRowStopsTheRun()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            foreach (string row in new[] { "1,a\r\n0,b\r\n", "1,a\r\nx,b\r\n", "1,a\r\n2,b,c\r\n" })
            {
                CommonException e = Assert.Throws<CommonException>(() => Insert(doc, TestSupport.WriteCsv(row), NewWorker()));
                Assert.Equal(CommonMessage.MsgInsertLabelLoadErr, e.Message);
                Assert.Contains("[2]行目の入力データが正しくありません。", CommonException.GetInfo(e));
            }
            CommonException outOfRange = Assert.Throws<CommonException>(() => Insert(doc, TestSupport.WriteCsv("9,a\r\n"), NewWorker()));
            Assert.StartsWith(CommonMessage.MsgInsertLabelOtherErr + "[ページ情報の取得に失敗しました。Page=9", outOfRange.Message);
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(doc), "sample-ラベル挿入.xdw")));
        }

        [Fact]
        public void CancelLeavesNoOutput()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            BackgroundWorker worker = NewWorker();
            worker.ProgressChanged += (s, e) => worker.CancelAsync();
            InsertLabelHelper helper = new InsertLabelHelper { Setting = new LabelSetting(), InputCsv = TestSupport.WriteCsv("1,a\r\n2,b\r\n"), OriginalDWFile = doc };
            DoWorkEventArgs args = new DoWorkEventArgs(null);
            helper.InsertLabel(ref worker, ref args);
            Assert.True(args.Cancel);
            Assert.Null(helper.DWFile);
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(doc)));
        }

        [Fact]
        public void PromotionalLicenceAddsSampleText()
        {
            CommonValue.Instance.ProductLicense = LicenseKind.Promotional;
            try
            {
                InsertLabelHelper helper = Insert(TestSupport.CopySample("sample.xdw"), TestSupport.WriteCsv("1,a\r\n"), NewWorker());
                XElement[] pages = XDocument.Load(helper.DWFile).Root.Elements("page").ToArray();
                Assert.All(pages, p => Assert.Equal(3, p.Elements("annotation").Count(a => (string)a.Element("attribute") == "（販促用サンプル）")));
            }
            finally
            {
                CommonValue.Instance.ProductLicense = LicenseKind.Illegal;
            }
        }

        [Fact]
        public void PaperSizeCheckFindsMixedSizes()
        {
            string doc = TestSupport.CopySample("sample.xdw");
            Assert.Equal(0, InsertLabelHelper.CheckPaperSize(doc));
            XDocument xml = XDocument.Load(doc);
            xml.Root.Elements("page").Last().SetAttributeValue("width", "21101");
            xml.Save(doc);
            Assert.Equal(1, InsertLabelHelper.CheckPaperSize(doc));
            Assert.Throws<CommonException>(() => InsertLabelHelper.CheckPaperSize(Path.ChangeExtension(doc, ".xbd")));
        }

        [Fact]
        public void BinderIndexGivesEachDocumentsFirstPage()
        {
            BackgroundWorker worker = NewWorker();
            List<InsertData> index = new LoadIndexHelper().GetBinderIndex(TestSupport.CopySample("sample.xbd"), ref worker);
            Assert.Equal(new[] { 1, 2, 4 }, index.Select(d => d.Line));
            Assert.Equal(new[] { "表紙", "見積書", "仕様書" }, index.Select(d => d.Message));

            CommonException e = Assert.Throws<CommonException>(() => new LoadIndexHelper().GetBinderIndex(TestSupport.CopySample("sample.xdw"), ref worker));
            Assert.Equal(CommonMessage.MsgLoadBinderIndexErr + "[指定されたファイルは、バインダーではありません。]", e.Message);
        }
    }
}
