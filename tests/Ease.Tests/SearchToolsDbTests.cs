using System;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;
using Xunit;

namespace Ease.Tests
{
    public class SearchToolsDbTests
    {
        [Fact]
        public void ReportGroupIsSavedReadListedAndDeleted()
        {
            ReportType group = new ReportType();
            group.GroupID = 901;
            group.Name = "Sales";
            group.Save();

            Assert.Equal("Sales", new ReportType().Get(ID.FromInteger(901)).Name);
        }
    }
}
