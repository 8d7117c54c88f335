using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Ixdenex.MiddleWare.Models;
using Xunit;

namespace Store.Tests
{
    public class ModelsTests
    {
        // The upgrade service (FileUpgradeService) lists the provider's files and then asks for
        // each by name and publish time.
        [Fact]
        public void Upgrade_provider_serves_first_list_then_stamps_the_second_once_and_finds_by_name_and_time()
        {
            var provider = new FileUpgradeDataProvider();

            PublishedFile[] first = provider.GetAllPublishedFiles().ToArray();
            Assert.Equal(5, first.Length);
            Assert.All(first, f => Assert.Equal(new DateTime(2020, 1, 1), f.PublishTime));

            provider.Switch();
            PublishedFile[] second = provider.GetAllPublishedFiles().ToArray();
            PublishedFile[] again = provider.GetAllPublishedFiles().ToArray();
            Assert.Equal(6, second.Length);
            PublishedFile ssl = second.Single(f => f.FileName == "Frameworks/libssl.dylib");
            Assert.NotEqual(DateTime.MinValue, ssl.PublishTime);
            Assert.Equal(ssl.PublishTime, again.Single(f => f.FileName == ssl.FileName).PublishTime);

            // The packaged binaries are not embedded here: a listed file reads as null, while a
            // time that does not match the listing is not found at all.
            Assert.Null(provider.GetFile(ssl.FileName, ssl.PublishTime));
            Assert.Throws<InvalidOperationException>(() => provider.GetFile(ssl.FileName, ssl.PublishTime.AddSeconds(1)));
        }

        // The SOAP host (InsertCoBigBuySheet) reads a sheet through the DataContract serializer:
        // its payments travel with its lines.
        [Fact]
        public void Big_buy_sheet_keeps_its_payments_through_the_data_contract_serializer()
        {
            var sheet = new W82CoBigBuySheet
            {
                SheetDetails = new W82CoBigBuySheetDetail[0],
                Payrecords = new[] { new W82CoBigBuyPayrecord { pay_way = "RMB", pay_amt = 12.5m } }
            };
            var serializer = new DataContractSerializer(typeof(W82CoBigBuySheet));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, sheet);
            stream.Position = 0;
            var read = (W82CoBigBuySheet)serializer.ReadObject(stream);

            Assert.NotNull(read.Payrecords);
            Assert.Equal(("RMB", 12.5m), (read.Payrecords.Single().pay_way, read.Payrecords.Single().pay_amt));
        }

        // The service's register check (CheckSelfPosRegister) keys the licence counts by
        // terminal kind, and takes the cloud's screen counts (Monitor, CyberMarket, StoreTv) only
        // for its OMC screen kinds; the coupon queries wait on NotFound/NotExists alike.
        [Fact]
        public void Register_kinds_are_distinct_and_the_cloud_screen_names_are_the_OMC_screen_kinds()
        {
            SelfPosType[] registered = { SelfPosType.OMC, SelfPosType.SMARTPOS, SelfPosType.CMC, SelfPosType.DataCollection,
                SelfPosType.Entertainment, SelfPosType.PRS, SelfPosType.MTM, SelfPosType.AGRICULTURALMARKE,
                SelfPosType.INSTOREADVERTISING, SelfPosType.OPERATIONALMONITOR, SelfPosType.SelfOrder,
                SelfPosType.SelfRecharge, SelfPosType.SelfQuery, SelfPosType.APP1, SelfPosType.POS, SelfPosType.POSWEB,
                SelfPosType.MALLAPP, SelfPosType.TelroVo, SelfPosType.AliPay, SelfPosType.WeChat, SelfPosType.TigerPad,
                SelfPosType.JingDong, SelfPosType.Eching, SelfPosType.Meituan, SelfPosType.Tmall, SelfPosType.银联, SelfPosType.其他 };
            Assert.Equal(registered.Length, registered.Distinct().Count());
            Assert.Equal(SelfPosType.OPERATIONALMONITOR, SelfPosType.Monitor);
            Assert.Equal(SelfPosType.AGRICULTURALMARKE, SelfPosType.CyberMarket);
            Assert.Equal(SelfPosType.INSTOREADVERTISING, SelfPosType.StoreTv);
            Assert.Equal(CouponResponseState.NotFound, CouponResponseState.NotExists);
            Assert.DoesNotContain(CouponResponseState.NotFound, new[] { CouponResponseState.Success, CouponResponseState.Fail, CouponResponseState.Exception, CouponResponseState.Pending });
        }
    }
}
