/*
 * Tests for the LordeRio.Classes file operations and icons. xUnit builds a new instance for each
 * test, so each test gets its own temporary folder holding file.txt with "content" and a path that
 * is never created; Dispose removes the folder afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using LordeRio.Classes;
using Xunit;

namespace Tests
{
    public class LordeRioClassesTests : IDisposable
    {
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string mFile;
        private readonly string mMissing;

        public LordeRioClassesTests()
        {
            Directory.CreateDirectory(mFolder);
            mFile = Path.Combine(mFolder, "file.txt");
            mMissing = Path.Combine(mFolder, "missing.txt");
            File.WriteAllText(mFile, "content");
        }

        public void Dispose()
        {
            // The recursive delete also removes files a test left behind, such as copy.txt after a
            // failed assertion.
            Directory.Delete(mFolder, true);
        }

        [Fact]
        public void CopyMoveAndDeleteWorkOnFiles()
        {
            string Copy = Path.Combine(mFolder, "copy.txt");
            string Moved = Path.Combine(mFolder, "moved.txt");

            FileOperation.Copy(mFile, Copy);
            Assert.Equal("content", File.ReadAllText(Copy));
            Assert.True(File.Exists(mFile));

            FileOperation.Move(Copy, Moved);
            Assert.False(File.Exists(Copy));
            Assert.Equal("content", File.ReadAllText(Moved));

            FileOperation.Delete(Moved);
            Assert.False(File.Exists(Moved));
        }

        [Fact]
        public void ShellVerbsSucceedOnAFileAndReportTheShellsErrorOnAMissingOne()
        {
            // Each verb must work on the real file, then throw exactly the base Exception type on
            // the missing one, since Assert.Throws rejects derived types.
            foreach (Action<string> Verb in new Action<string>[] { FileOperation.Open, FileOperation.Edit, FileOperation.Print, FileOperation.Explore, FileOperation.Find })
            {
                Verb(mFile);
                Exception ex = Assert.Throws<Exception>(() => Verb(mMissing));
                Assert.EndsWith("windows returned error code: 2", ex.Message);
            }
        }

        [Fact]
        public void PropertiesThrowsTheWin32ErrorOnAMissingFile()
        {
            FileOperation.Properties(mFile);
            Win32Exception ex = Assert.Throws<Win32Exception>(() => FileOperation.Properties(mMissing));
            // Code 2 is the Windows error for a file that cannot be found.
            Assert.Equal(2, ex.NativeErrorCode);
        }

        [Fact]
        public void IconsHaveTheirSizesAndAMissingFileHasNone()
        {
            Assert.Equal(16, FileIcon.GetSmallIcon(mFile).Width);
            Assert.Equal(32, FileIcon.GetLargeIcon(mFile).Width);
            // ThrowsAny accepts any exception type, so only the fact of failing is checked.
            Assert.ThrowsAny<Exception>(() => FileIcon.GetSmallIcon(mMissing));
        }

        [Fact]
        public void FlagPacksTheShellsBitValues()
        {
            FileOperation.FILEOP_FLAGS Flags = new FileOperation.FILEOP_FLAGS();
            Assert.Equal(0, Flags.Flag);
            Flags.FOF_ALLOWUNDO = true;
            Flags.FOF_NOCONFIRMATION = true;
            // FOF_NOCONFIRMATION 0x10 plus FOF_ALLOWUNDO 0x40 give 0x50; adding
            // FOF_NORECURSEREPARSE 0x8000 gives 0x8050.
            Assert.Equal(0x0050, Flags.Flag);
            Flags.FOF_NORECURSEREPARSE = true;
            Assert.Equal(0x8050, Flags.Flag);
        }
    }
}
