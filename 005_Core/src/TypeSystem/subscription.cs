#region using
using System;
#endregion
namespace Core.TypeSystem {
/// <summary>
/// What a subscriber hears about: a pushed sample that differs from the one before it
/// (ValueChanged), or every push (Write). Samples arriving through a proxy count as pushes.
/// </summary>
public enum StreamChangeType {
    ValueChanged = 0,
    Write = 1
}
public class SubscriptionRule {
    internal SubscriptionRule(StreamChangeType changeType) {
        ChangeType = changeType;
    }
    public StreamChangeType ChangeType { get; private set; }
}
public static class SubscriptionRules {
    public static SubscriptionRule HasStreamChangeType(StreamChangeType changeType) {
        return new SubscriptionRule(changeType);
    }
}
/// <summary>
/// The sample is borrowed and valid only while the callback runs.
/// </summary>
public class SubscriptionArgs {
    public Sample sample;
    internal SubscriptionArgs(Sample sample) {
        this.sample = sample;
    }
}
/// <summary>
/// A rule and the callback run on the library's thread when the rule matches.
/// </summary>
public class StreamSubscription {
    private readonly SubscriptionRule m_rule;
    private readonly Action<SubscriptionArgs> m_callback;
    private readonly edge_client.core.type_system.SampleCallback m_native;
    public unsafe StreamSubscription(SubscriptionRule rule, Action<SubscriptionArgs> callback) {
        m_rule = rule;
        m_callback = callback;
        m_native = (sample) => m_callback(new SubscriptionArgs(new Sample(sample)));
    }
    internal SubscriptionRule Rule {
        get {
            return m_rule;
        }
    }
    internal edge_client.core.type_system.SampleCallback NativeCallback {
        get {
            return m_native;
        }
    }
}
}
