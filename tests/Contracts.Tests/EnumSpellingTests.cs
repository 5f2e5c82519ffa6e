using MailXaminerCommonUtility;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace Contracts.Tests
{
    public class EnumSpellingTests
    {
        [Fact]
        public void DeepScanOfTheServiceIsTheReadersAdvancedScan()
        {
            // VelmeNia asks for DEEPSCAN / QUICKSCAN; the EDB readers test Advance, ADVANCE or ADVANCED, Eudora quick_scan.
            ScanParams objDeep = new ScanParams(ScanType.DEEPSCAN, 1, Mode.FullStop, new CheckItemType(), new GetParams());
            ScanParams objQuick = new ScanParams(ScanType.QUICKSCAN, 1, Mode.FullStop, new CheckItemType(), new GetParams());

            Assert.True(objDeep.m_objScanType == ScanType.ADVANCED && objDeep.m_objScanType == ScanType.Advance);
            Assert.True(objQuick.m_objScanType.Equals(ScanType.quick_scan));
            Assert.NotEqual(ScanType.IndexFtk, ScanType.Advance);
        }

        [Fact]
        public void IndexingScanKeepsTheItemFiles()
        {
            // The services' scan modes are the readers' keep-the-EML modes, not their drop-the-EML modes.
            Assert.Equal(Mode.Deepscan, Mode.FullStop);
            Assert.Equal(Mode.INCREMENTAL, Mode.Indexing);
            Assert.NotEqual(Mode.CONTRAST, Mode.FullStop);
            Assert.Equal(Mode.NORMAL, default(Mode));
        }

        [Fact]
        public void ServiceSearchGoesToThePrimaryInstance()
        {
            // MailExaminerManager routes IndexThread to the primary search manager and KeywordIndexThread to the keyword one.
            Assert.Equal(SearchInstanceType.IndexThread, SearchInstanceType.AppLevel);
            Assert.Equal(SearchInstanceType.IndexThread, SearchInstanceType.PrimarySearch);
            Assert.Equal(SearchInstanceType.KeywordIndexThread, SearchInstanceType.KeywordSearch);
        }
    }
}
