/*
 * Expects the pcg.dll shipped beside the tests to hold at least six rows, each with non-empty
 * image data. A missing file gives an empty list and is not created, because GetListArray returns
 * before it opens any connection.
 */
using System;
using System.IO;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Xunit;

namespace Solredex.CC.Tests
{
    /// <summary>
    /// The image cache as bnt_Login_Click reads it.
    /// </summary>
    public class ProjectCacheGifDALTests
    {
        [Fact]
        public void TheShippedCacheHoldsTheDefaultImages()
        {
            ProjectCacheGifDAL pcg = new ProjectCacheGifDAL(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "pcg.dll");

            var list = pcg.GetListArray(string.Empty);

            Assert.True(list.Count >= 6);
            Assert.All(list, (ProjectCacheGif gif) => Assert.NotEmpty(gif.Binarys));
        }

        [Fact]
        public void AMissingCacheIsEmptyAndNotCreated()
        {
            // A new GUID name makes sure the file does not exist.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".dll");

            Assert.Empty(new ProjectCacheGifDAL(file).GetListArray(string.Empty));
            Assert.False(File.Exists(file));
        }
    }
}
