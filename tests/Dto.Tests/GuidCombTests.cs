/*
 * Checks that a comb Guid made later sorts after an earlier one in SQL Server's order, both
 * through SqlGuid and by the hex of bytes 10 to 15.
 */
using System;
using System.Data.SqlTypes;
using System.Threading;
using CYRINO.ProgramService.Dto.Utilities;
using Xunit;

namespace Dto.Tests
{
    public class GuidCombTests
    {
        [Fact]
        public void LaterIdsSortAfterEarlierOnesByTheirLastSixBytes()
        {
            Guid first = GuidComb.GenerateComb();
            // The 20 ms pause keeps the two ids from being made at the same moment.
            Thread.Sleep(20);
            Guid second = GuidComb.GenerateComb();

            // SQL Server orders uniqueidentifier values by their last six bytes first, as SqlGuid does.
            Assert.True(new SqlGuid(first).CompareTo(new SqlGuid(second)) < 0);
            byte[] a = first.ToByteArray(), b = second.ToByteArray();
            Assert.True(string.CompareOrdinal(Convert.ToHexString(a, 10, 6), Convert.ToHexString(b, 10, 6)) < 0);
        }
    }
}
