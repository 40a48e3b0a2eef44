using System;
using System.Collections.Generic;
using Core.TypeSystem;
using CS_PulseEC_Interface;
using Xunit;

namespace EdgeClient.Tests
{
    /// <summary>The rules 003 rests on, on this process's edge client, in a group of our own.</summary>
    [Collection("edge client")]
    public class RulesTests
    {
        private readonly StreamRepository m_repo = ECSingletons.ECWrapper.GetStreamRepo();
        private readonly StreamGroup m_group;
        private readonly string m_name = "rules" + Guid.NewGuid().ToString("N");

        public RulesTests(EdgeClientFixture f)
        {
            m_repo.GetRoot().AddGroup(m_name);
            m_group = m_repo.GetRoot().GetGroup(m_name);
        }

        private Stream NewStream(string name, int size)
        {
            var type = ECSingletons.ECWrapper.GetStreamTypeRepo().Get("GenericInt32").GetLatest();
            m_group.AddStream(name, new Stream(type, size));
            return m_repo.GetStream(m_name + "." + name);
        }

        private static void Push(Stream s, int value)
        {
            s.PushNew(sample => sample.Set(sample.EntryId("Value"), 0, value));
        }

        private static List<int> Values(Stream s)
        {
            var values = new List<int>();
            s.GetAll(all => { foreach (var sample in all) values.Add(sample.GetInt32(sample.EntryId("Value"))); });
            return values;
        }

        [Fact]
        public void UnknownNamesThrowTheirOwnExceptions()
        {
            Assert.Throws<StreamNotFoundException>(() => m_repo.GetStream(m_name + ".missing"));
            Assert.Throws<StreamNotFoundException>(() => m_group.Get("missing"));
            Assert.Throws<GroupNotFoundException>(() => m_group.GetGroup("missing"));
            Assert.Throws<StreamTypeCollectionNotFound>(() => ECSingletons.ECWrapper.GetStreamTypeRepo().Get("Missing"));
            var s = NewStream("typed", 2);
            Assert.Throws<Core.TypeSystem.KeyNotFoundException>(() => s.PushNew(sample => sample.EntryId("missing")));
            Assert.Throws<TypeMismatchException>(() => s.PushNew(sample => sample.Set(sample.EntryId("Value"), "text")));
            Assert.True(s.IsEmpty());
            // 003 turns them into its error codes: an unknown client reads nothing.
            EdgeClientTypeCollection.TempSensorSettings settings;
            Assert.Equal(EcTypes.ErrorStatus.ERROR_EC_EXCEPTION, HubStreams.SettingsTempSensor1("no-such-client").Read(out settings));
        }

        [Fact]
        public void StreamsKeepTheNewestSamplesAndGetLatestSkipsAnEmptyOne()
        {
            var s = NewStream("ring", 3);
            bool called = false;
            s.GetLatest(sample => called = true);
            Assert.False(called);

            for (int i = 1; i <= 5; i++) Push(s, i);
            Assert.Equal(new List<int> { 3, 4, 5 }, Values(s));
            int latest = 0;
            s.GetLatest(sample => latest = sample.GetInt32(sample.EntryId("Value")));
            Assert.Equal(5, latest);
            string unset = null;
            s.GetLatest(sample => unset = sample.GetString(sample.EntryId("Timestamp")));
            Assert.Equal("\0", unset);
        }

        [Fact]
        public void ClearFlagsClearDataSubscriptionsOrBoth()
        {
            int heard = 0;
            var s = NewStream("clear", 5);
            s.Subscribe(new StreamSubscription(SubscriptionRules.HasStreamChangeType(StreamChangeType.Write), a => heard++));
            Push(s, 1);
            s.Clear(Stream.CLEAR_FLAG.DATA);
            Assert.True(s.IsEmpty());
            Push(s, 2);
            Assert.Equal(2, heard);

            s.Clear(Stream.CLEAR_FLAG.SUBSCRIPTIONS);
            Push(s, 3);
            Assert.Equal(2, heard);
            Assert.Equal(new List<int> { 2, 3 }, Values(s));

            s.Clear(Stream.CLEAR_FLAG.WRITERS);
            Assert.True(s.IsEmpty());
            s.Subscribe(new StreamSubscription(SubscriptionRules.HasStreamChangeType(StreamChangeType.Write), a => heard++));
            Push(s, 4);
            s.Clear(Stream.CLEAR_FLAG.ALL);
            Push(s, 5);
            Assert.Equal(3, heard);
            s.Clear();
            Assert.True(s.IsEmpty());
        }

        [Fact]
        public void ValueChangedHearsChangesAndWriteHearsEveryPush()
        {
            var changed = new List<int>();
            int writes = 0;
            var s = NewStream("subs", 5);
            s.Subscribe(new StreamSubscription(SubscriptionRules.HasStreamChangeType(StreamChangeType.ValueChanged),
                a => changed.Add(a.sample.GetInt32(a.sample.EntryId("Value")))));
            s.Subscribe(new StreamSubscription(SubscriptionRules.HasStreamChangeType(StreamChangeType.Write), a => writes++));
            Push(s, 1);
            Push(s, 1);
            Push(s, 2);
            Assert.Equal(new List<int> { 1, 2 }, changed);
            Assert.Equal(3, writes);
        }

        [Fact]
        public void TheLocalBrokerIsFound()
        {
            // ServiceController throws NotImplementedException under Mono; the process check still runs.
            Assert.True(EdgeClientTools.IsMqttBrokerRunning());
        }
    }
}
