/*
 * xUnit facts for the Ease.Core pieces the business objects use. They check ID equality and
 * emptiness, the method-result cache and how it lets its entries be collected, removal tracking in
 * child collections, DataTable views of collections, and the service factory.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Ease.Core.Framework;
using Ease.SearchTools.DBObjects;
using Ease.SearchTools.Objects;
using Xunit;

namespace Ease.Tests
{
    /// <summary>
    /// The rules of Ease.Core that the business objects rest on.
    /// </summary>
    public class CoreTests
    {
        [Fact]
        public void IdsAreEqualByValueAndServeAsKeys()
        {
            // Looking up a Hashtable key with an ID built another way succeeds only if equal IDs
            // also hash alike.
            Hashtable table = new Hashtable();
            table[ID.FromInteger(7)] = "seven";
            Assert.Equal("seven", table[ID.FromString("7")]);
            Assert.True(ID.FromInteger(7) == ID.FromString("7"));
            Assert.True(ID.FromString("0192834:7") != ID.FromString("0192834:8"));
            // Zero, the empty string and the ID of a new ReportType all count as unassigned.
            Assert.True(ID.FromInteger(0).IsUnassigned);
            Assert.True(ID.FromString("").IsUnassigned);
            Assert.True(new ReportType().ID.IsUnassigned);
            // The == operator accepts a null ID on the left and reports it unequal to ID 0.
            Assert.False((ID)null == ID.FromInteger(0));
            Assert.Equal(12, ID.FromString("12").Integer);
        }

        [Fact]
        public void CacheFindsEqualArgumentsAndMissesOthers()
        {
            Cache cache = new Cache(typeof(CoreTests));
            object value = new object();
            // An entry is keyed by the method name and every argument. The lookup below hits with
            // an equal ID and a new array of equal elements, and misses when any argument differs
            // or is left out.
            cache.Add(value, "Get", true, ID.FromInteger(3), new[] { ColumnTypeEnum.OutputOnly });

            Assert.Same(value, cache["Get", true, ID.FromString("3"), new[] { ColumnTypeEnum.OutputOnly }]);
            Assert.Null(cache["Get", false, ID.FromInteger(3), new[] { ColumnTypeEnum.OutputOnly }]);
            Assert.Null(cache["Get", true, ID.FromInteger(3), new[] { ColumnTypeEnum.SearchOnly }]);
            Assert.Null(cache["Get"]);
            // Keeps value reachable through the lookups above, since the cache lets its objects be
            // collected.
            GC.KeepAlive(value);
        }

        [Fact]
        public void CacheLetsItsObjectsBeCollected()
        {
            Cache cache = new Cache(typeof(CoreTests));
            // The array is added in a method that is never inlined, so no local of this test keeps
            // it reachable, and the collect, finalize, collect sequence then empties the entry.
            AddGarbage(cache);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.Null(cache["Get", 1]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddGarbage(Cache cache)
        {
            cache.Add(new byte[1000], "Get", 1);
        }

        [Fact]
        public void ChildCollectionsRememberRemovedItems()
        {
            PickerDependancys dependancys = new PickerDependancys();
            PickerDependancy kept = new PickerDependancy();
            PickerDependancy removed = new PickerDependancy();
            dependancys.Add(kept);
            dependancys.Add(removed);
            dependancys.Remove(removed);

            Assert.Equal(1, dependancys.Count);
            Assert.Equal(new[] { removed }, dependancys.RemovedItems);
        }

        [Fact]
        public void DataTablesHoldAColumnPerPropertyAndARowPerItem()
        {
            ReportColumnDefinitionCollection definitions = new ReportColumnDefinitionCollection();
            ReportColumnDefinition definition = new ReportColumnDefinition();
            definition.ColumnCode = "Amount";
            definition.DataType = ColumnDataTypeEnum.Numeric;
            definitions.Add(definition);

            // ColumnsList has one row per definition: the enum DataType is stored as its name and
            // ID as a string, while the Dependancys property gets no column.
            DataTable table = definitions.ColumnsList;
            Assert.Equal("Colums", table.TableName);
            Assert.Single(table.Rows.Cast<DataRow>());
            Assert.Equal("Amount", table.Rows[0]["ColumnCode"]);
            Assert.Equal("Numeric", table.Rows[0]["DataType"]);
            Assert.Equal(typeof(string), table.Columns["ID"].DataType);
            Assert.False(table.Columns.Contains("Dependancys"));
        }

        [Fact]
        public void FactoryCreatesTheImplementationTheSettingNames()
        {
            // The factory for the reportServiceHandler key maps each interface to its
            // implementation and throws ServiceException for a type it has none for.
            ServiceFactory factory = new Services("reportServiceHandler").KeyBaseFactory("reportServiceHandler");
            Assert.IsType<SearchService>(factory.CreateService(typeof(ISearchService)));
            Assert.IsType<ReportService>(factory.CreateService(typeof(IReportService)));
            Assert.Throws<ServiceException>(() => factory.CreateService(typeof(IDisposable)));
        }
    }
}
