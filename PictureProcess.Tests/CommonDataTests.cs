/*
 * Checks that reading CommonData.SourceBitmap returns a separate copy that the caller may dispose,
 * and that assigning a new bitmap disposes the stored one.
 */
using System;
using System.Drawing;
using Xunit;

namespace PictureProcess.Tests
{
    public class CommonDataTests
    {
        [Fact]
        public void SourceBitmap_ReadsAreCopiesTheCallerOwns_AndANewBitmapDisposesTheOneHeldBefore()
        {
            var data = new CommonData();
            Assert.Null(data.SourceBitmap);
            var first = new Bitmap(2, 3);
            data.SourceBitmap = first;

            var copy = data.SourceBitmap;
            Assert.NotSame(first, copy);
            Assert.Equal(new Size(2, 3), copy.Size);
            copy.Dispose();
            Assert.Equal(new Size(2, 3), first.Size);

            data.SourceBitmap = new Bitmap(4, 5);
            // Reading Size on a disposed Bitmap throws ArgumentException, so this shows the setter
            // disposed the bitmap it held before.
            Assert.Throws<ArgumentException>(() => first.Size);
            Assert.Equal(new Size(4, 5), data.SourceBitmap.Size);
        }
    }
}
