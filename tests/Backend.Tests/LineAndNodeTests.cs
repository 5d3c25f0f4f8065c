/*
 * Tests line-area, PLC-setting, route, node and node-relation reads, as well as area-material and
 * node-state writes. Each is run through the static DBService and FinishProdDBService members on
 * shared tables. The constructor empties five tables and seeds two areas, three PLC settings, two
 * nodes wired to them and one relation from node 1 to node 2. The list reads take a raw SQL
 * fragment as their filter, and the node reads resolve PLC ids and area ids against the seeded
 * rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CentralControl.BaseData;
using CentralControl.DBDAO;
using PELDEREL.Dats.DBServiceFinishProd;
using Xunit;

namespace Backend.Tests
{
    public class LineAndNodeTests
    {
        public LineAndNodeTests()
        {
            Databases.ClearMySql("basedata_linecatcharea", "basedata_plcsetting", "basedata_linepreinfo", "basedata_nodesetting", "basedata_nodeprecuss");
            // A1 has AreaType 4 and starts with material M0; A2 has type 1 and no material.
            Databases.MySql(@"insert into basedata_linecatcharea(Id, AreaNo, AreaNm, LineNo, MaterialNo, MaterialNm, AreaType, MaxNumber, AreaStorageType) values
                (1, 'A1', 'Buffer', 'L1', 'M0', 'Old', 4, 10, 1), (2, 'A2', 'Feed', 'L1', '', '', 1, 6, 2)");
            Databases.MySql(@"insert into basedata_plcsetting(Id, PlcNo, PlcAddress, PlcValueLength, PlcDataType) values
                (1, 'PLC-A', 'DB1.0', '2', 1), (2, 'PLC-B', 'DB1.2', '4', 2), (3, 'PLC-C', 'DB1.6', '8', 3)");
            // Node 1 uses PLCs 1 and 2 in area 1. Node 2 uses PLC 3, has no second PLC, and sits
            // in area 2.
            Databases.MySql(@"insert into basedata_nodesetting(Id, NodeNo, NodeDesc, PlcId, PlcId2, NodeType, LineAreaId, IsStaticNumber, IsClearCar, LocalThriftip, LocalThriftport, ServerThriftport) values
                (1, 'N1', 'Start', 1, 2, 1, 1, 0, 0, '127.0.0.1', 9001, 9101), (2, 'N2', 'End', 3, null, 2, 2, 1, 0, '127.0.0.2', 9002, 9102)");
            Databases.MySql("insert into basedata_nodeprecuss(PreNodeId, AfterNodeId, NodeValue) values (1, 2, 5)");
        }

        [Fact]
        public void LineAreasAreListedAndTheirMaterialsSetAndCleared()
        {
            // The filter begins with "and" so it can follow an existing condition, and only A1 has
            // type 4.
            List<LineCatchArea> areas = DBService.GetLineCatchAreaList(" and AreaType = 4");
            Assert.Equal("A1", areas.Single().AreaNo);
            Assert.Equal(10, areas.Single().MaxNumber);
            Assert.Equal(2, FinishProdDBService.GetLineCatchAreaList("").Count);
            // GetLineCatchAreaDt exposes each area number in the selectitem column.
            Assert.Equal(new[] { "A1", "A2" }, DBService.GetLineCatchAreaDt("").Rows.Cast<DataRow>().Select(r => r["selectitem"].ToString()).OrderBy(a => a));
            Assert.Single(FinishProdDBService.GetLineCatchAreaDt(" and AreaNo = 'A2'").Rows);

            // Each setter returns the affected row count, so setting the material of one area id
            // gives 1.
            Assert.Equal(1, DBService.SetLineAreaMaterial(2, "M2", "Steel"));
            Assert.Equal(1, FinishProdDBService.SetLocatorMaterial(1, "M1", "Iron"));
            Assert.Equal("Iron", DBService.GetLineCatchAreaList(" and Id = 1").Single().MaterialNm);
            // With an empty filter the clear still changes only one row. The reads below show area
            // 1 cleared while area 2 keeps M2.
            Assert.Equal(1, DBService.CleartLineAreaMaterial(""));
            Assert.Equal("", DBService.GetLineCatchAreaList(" and Id = 1").Single().MaterialNo);
            Assert.Equal("M2", FinishProdDBService.GetLineCatchAreaList(" and Id = 2").Single().MaterialNo);
            Assert.Equal(1, FinishProdDBService.SetLineAreaMaterial(1, "M3", "Copper"));
            // After area 1 is set to M3, the second clear again changes exactly one row.
            Assert.Equal(1, FinishProdDBService.CleartLineAreaMaterial(""));
            Assert.Equal(1, DBService.SetLocatorMaterial(2, "M4", "Tin"));
        }

        [Fact]
        public void PlcSettingsNodesAndTheirRelationsAreRead()
        {
            // The route row links N1 to N2 with AllNeedTime 30.
            Databases.MySql("insert into basedata_linepreinfo(LinePreNo, LineStartNo, LineEndNo, AllNeedTime, RunType) values ('P1', 'N1', 'N2', 30, 1)");
            List<LineCatchArea> areas = DBService.GetLineCatchAreaList("");
            foreach (bool finishProd in new[] { false, true })
            {
                // The PLC settings come back as a dictionary keyed by PlcNo.
                Dictionary<string, PlcSetting> plcs = finishProd ? FinishProdDBService.GetPlcSettingList("") : DBService.GetPlcSettingList("");
                Assert.Equal("DB1.2", plcs["PLC-B"].PlcAddress);
                Assert.Equal(3, plcs["PLC-C"].PlcDataType);

                LinePreInfo pre = (finishProd ? FinishProdDBService.GetLinePreInfoList("") : DBService.GetLinePreInfoList("")).Single();
                Assert.Equal("N2", pre.LineEndNo);
                Assert.Equal(30, pre.AllNeedTime);

                List<NodeSetting> nodes = finishProd ? FinishProdDBService.GetNodeSettingList("", areas) : DBService.GetNodeSettingList("", areas);
                NodeSetting start = nodes.Single(n => n.NodeNo == "N1");
                Assert.Equal("PLC-A", start.PlcSetting1.PlcNo);
                Assert.Equal("PLC-B", start.PlcSetting2.PlcNo);
                // A node with no third PLC gets a PlcSetting3 object whose PlcNo is null, rather
                // than a null reference.
                Assert.Null(start.PlcSetting3.PlcNo);
                Assert.Equal("A1", start.LineCatchArea.AreaNo);
                Assert.Equal(9001, start.LocalThriftport);
                // Node 2's first PLC resolves through PlcId 3 to PLC-C.
                Assert.Equal("PLC-C", nodes.Single(n => n.NodeNo == "N2").PlcSetting1.PlcNo);

                // The relation resolves both node ids into full NodeSetting objects, including
                // their Thrift address and ports.
                NodePrecuss relation = (finishProd ? FinishProdDBService.getNodeRelation("") : DBService.getNodeRelation("")).Single();
                Assert.Equal(5, relation.NodeValue);
                Assert.Equal(1, relation.PreNodeSetting.Id);
                Assert.Equal("127.0.0.1", relation.PreNodeSetting.LocalThriftip);
                Assert.Equal(9101, relation.PreNodeSetting.ServerThriftport);
                Assert.Equal(2, relation.AfterNodeSetting.Id);
                Assert.Equal("End", relation.AfterNodeSetting.NodeDesc);
                // Node 2's PlcId of 3 appears as PlcId1 on the relation's node.
                Assert.Equal(3, relation.AfterNodeSetting.PlcId1);
                Assert.Equal("127.0.0.2", relation.AfterNodeSetting.LocalThriftip);
                Assert.Equal(9002, relation.AfterNodeSetting.LocalThriftport);
                Assert.Equal(9102, relation.AfterNodeSetting.ServerThriftport);
            }

            // UpdateNodesettingState sets IsClearCar on the given node id and returns the row
            // count. Both services then read the changed flag.
            Assert.Equal(1, DBService.UpdateNodesettingState(2, 1));
            Assert.Equal(1, DBService.GetNodeSettingList("", areas).Single(n => n.Id == 2).IsClearCar);
            Assert.Equal(1, FinishProdDBService.UpdateNodesettingState(2, 0));
            Assert.Equal(0, FinishProdDBService.getNodeRelation("").Single().AfterNodeSetting.IsClearCar);
        }
    }
}
