/*
 * Checks stream repository behaviour directly on this process's edge client. Each test instance
 * adds a GUID-named group under the root, so streams made by NewStream do not collide. It asserts
 * that unknown streams, groups, type collections and entry keys, and a wrong value type, each
 * throw their own exception. The settings read for an unknown client comes back as
 * ERROR_EC_EXCEPTION, and the local broker must be detected.
 */
using System;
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

        /// <summary>
        /// The fixture is taken but not used. The group is added under the root, then looked up
        /// again to get its object.
        /// </summary>
        public RulesTests(EdgeClientFixture f)
        {
            m_repo.GetRoot().AddGroup(m_name);
            m_group = m_repo.GetRoot().GetGroup(m_name);
        }

        private Stream NewStream(string name, int size)
        {
            // Uses the latest GenericInt32 type. The new stream is then fetched from the
            // repository by its dotted path, group name plus stream name.
            var type = ECSingletons.ECWrapper.GetStreamTypeRepo().Get("GenericInt32").GetLatest();
            m_group.AddStream(name, new Stream(type, size));
            return m_repo.GetStream(m_name + "." + name);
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
            // Setting a string into the Value entry of this Int32 stream type throws
            // TypeMismatchException.
            Assert.Throws<TypeMismatchException>(() => s.PushNew(sample => sample.Set(sample.EntryId("Value"), "text")));
            // 003 turns them into its error codes: an unknown client reads nothing.
            EdgeClientTypeCollection.TempSensorSettings settings;
            Assert.Equal(EcTypes.ErrorStatus.ERROR_EC_EXCEPTION, HubStreams.SettingsTempSensor1("no-such-client").Read(out settings));
        }

        [Fact]
        public void TheLocalBrokerIsFound()
        {
            // ServiceController throws NotImplementedException under Mono; the process check still runs.
            Assert.True(EdgeClientTools.IsMqttBrokerRunning());
        }
    }
}
