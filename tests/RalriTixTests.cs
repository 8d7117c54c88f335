/*
 * Round-trips SqlParameter objects through SqlParameterBase and back, and checks that ActionBase
 * assembles a response that arrives in pieces. Each parameter goes through FromSqlParameter and
 * then ToSqlParameter, so the assertions show which properties survive the trip: value, size,
 * scale, direction and DateTime kind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using RalriTix.ClientModels;
using Xunit;

namespace Store.Tests
{
    public class RalriTixTests
    {
        [Fact]
        public void SqlParameterBase_CarriesParametersAcrossAsBytes()
        {
            var name = new SqlParameter("@name", SqlDbType.NVarChar, 40) { Value = "泰格超市" };
            var price = new SqlParameter("@price", SqlDbType.Decimal, 18) { Scale = 2, Value = -12.35m };
            // An output parameter holds DBNull instead of a value, so the trip has to keep both
            // the direction and the DBNull.
            var count = new SqlParameter("@count", SqlDbType.Int) { Direction = ParameterDirection.Output, Value = DBNull.Value };
            // Local kind is set so that the later assertion shows the kind is carried across, not
            // only the ticks.
            var when = new SqlParameter("@when", SqlDbType.DateTime) { Value = new DateTime(2026, 12, 13, 8, 30, 0, DateTimeKind.Local) };

            SqlParameter n = SqlParameterBase.FromSqlParameter(name).ToSqlParameter();
            SqlParameter p = SqlParameterBase.FromSqlParameter(price).ToSqlParameter();
            SqlParameter c = SqlParameterBase.FromSqlParameter(count).ToSqlParameter();
            SqlParameter w = SqlParameterBase.FromSqlParameter(when).ToSqlParameter();

            Assert.Equal("泰格超市", n.Value);
            Assert.Equal(40, n.Size);
            Assert.Equal(-12.35m, p.Value);
            Assert.Equal((byte)2, p.Scale);
            Assert.Equal(ParameterDirection.Output, c.Direction);
            Assert.Equal(DBNull.Value, c.Value);
            Assert.Equal(when.Value, w.Value);
            Assert.Equal(DateTimeKind.Local, ((DateTime)w.Value).Kind);

            // 200 is above 127, so reading the serialized TinyInt back as a signed byte would not
            // return it.
            Assert.Equal((byte)200, SqlParameterBase.ToObject(SqlDbType.TinyInt, SqlParameterBase.SerializeObject(SqlDbType.TinyInt, (byte)200)));
            // Time is one type that SerializeObject rejects.
            Assert.Throws<NotSupportedException>(() => SqlParameterBase.SerializeObject(SqlDbType.Time, TimeSpan.Zero));
        }

        [Fact]
        public void ActionBase_CompletesWhenAllResultPiecesArrived()
        {
            var action = new ActionBase { Guid = "g1" };
            // The first piece declares ResultTotalLength 3 but carries only 2 bytes, so the action
            // is not complete yet.
            action.SetResponse(new ActionBase { Response = new ActionResultBase { Result = new System.Collections.Generic.List<byte> { 1, 2 }, ResultTotalLength = 3 } });
            Assert.False(action.IsUpLoad);

            // The second piece carries no total of its own; its byte brings the count to 3, which
            // completes the action.
            action.SetResponse(new ActionBase { Response = new ActionResultBase { Result = new System.Collections.Generic.List<byte> { 3 } } });
            Assert.True(action.IsUpLoad);
            Assert.Equal(new byte[] { 1, 2, 3 }, action.Response.Result.ToArray());
        }
    }
}
