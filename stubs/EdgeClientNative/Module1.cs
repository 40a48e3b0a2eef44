// Stand-in for the native edge-client library: Module1 holds its entry points as 005 (Core) calls
// them. The short names are those 005 already calls; the others are the members 005's handle
// classes added for 003. Pointers are NativeObject blocks; a failure comes back as null, 0 or a
// status/message, and 005 turns it into its exceptions.
using System;
using System.Collections.Generic;
using EdgeClientNative;
using ec = edge_client.core;
using svc = edge_client.core.services;
using ts = edge_client.core.type_system;

public static unsafe class Module1
{
    [ThreadStatic] private static IntPtr t_slot;

    /// <summary>The owning slot a new object is returned in; its reader zeroes it at once.</summary>
    private static IntPtr* Slot(NativeObject obj)
    {
        if (t_slot == IntPtr.Zero) t_slot = System.Runtime.InteropServices.Marshal.AllocHGlobal(IntPtr.Size);
        *(IntPtr*)t_slot = obj == null ? IntPtr.Zero : obj.Ptr;
        return (IntPtr*)t_slot;
    }

    private static T Of<T>(void* p) where T : NativeObject { return NativeObject.Of<T>(p); }

    public static void delete(void* p)
    {
        var obj = Of<NativeObject>(p);
        if (obj == null) return;
        obj.Destroy();
        obj.Release();
    }

    // --- EdgeClient ---
    public static std.EdgeClientRef* EdgeClient_New() { return (std.EdgeClientRef*)Slot(new ClientImpl()); }
    public static void EdgeClient_SetStateCallback(ec.EdgeClient* c, ec.StateCallback callback) { Of<ClientImpl>(c).StateCallback = callback; }
    public static string EdgeClient_Init(ec.EdgeClient* c, string iniPath) { return Of<ClientImpl>(c).Init(iniPath); }
    public static string EdgeClient_Shutdown(ec.EdgeClient* c) { return Of<ClientImpl>(c).Shutdown(); }
    /// <summary>~EdgeClient: shuts the client down.</summary>
    public static void yz(ec.EdgeClient* c) { Of<ClientImpl>(c).Destroy(); }
    /// <summary>Detaches the state callback; 005 passes the client's first word plus 104 (the
    /// callback slot's offset), so the client is found at addr - 104.</summary>
    public static void rg(long addr)
    {
        var h = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(addr - 104L));
        ((ClientImpl)h.Target).StateCallback = null;
    }
    public static int zc(ec.EdgeClient* c) { return Of<ClientImpl>(c).State; }
    public static ts.StreamTypeRepository* zd(ec.EdgeClient* c) { return (ts.StreamTypeRepository*)Of<ClientImpl>(c).Types.P; }
    public static svc.ServiceRepository* zf(ec.EdgeClient* c) { return (svc.ServiceRepository*)Of<ClientImpl>(c).Services.P; }
    public static ts.StreamRepository* ze(ec.EdgeClient* c) { return (ts.StreamRepository*)Of<ClientImpl>(c).Streams.P; }

    // --- services ---
    /// <summary>~ServiceRepository.</summary>
    public static void yx(svc.ServiceRepository* r) { Of<ServiceRepositoryImpl>(r).Destroy(); }
    public static svc.IService* ServiceRepository_Get(svc.ServiceRepository* r, string name)
    {
        ServiceImpl s;
        return Of<ServiceRepositoryImpl>(r).Services.TryGetValue(name, out s) ? (svc.IService*)s.P : null;
    }
    public static svc.IMethod* Service_GetMethod(svc.IService* s, string name)
    {
        MethodImpl m;
        return Of<ServiceImpl>(s).Methods.TryGetValue(name, out m) ? (svc.IMethod*)m.P : null;
    }
    public static ts.StreamGroup* Service_GetStateStreamGroup(svc.IService* s) { return (ts.StreamGroup*)Of<ServiceImpl>(s).State.P; }
    public static string Method_Execute(svc.IMethod* m, ts.StreamGroup* state, ts.Stream*[] inputs, ts.Stream*[] outputs)
    {
        var ins = new List<StreamImpl>();
        foreach (var p in inputs) ins.Add(Of<StreamImpl>(p));
        var outs = new List<StreamImpl>();
        foreach (var p in outputs) outs.Add(Of<StreamImpl>(p));
        return Of<MethodImpl>(m).Execute(Of<StreamGroupImpl>(state), ins, outs);
    }

    // --- Poco logging ---
    public static Poco.Logger* aaj() { return (Poco.Logger*)LoggerImpl.Root.P; }
    public static void aah(Poco.Logger* l, int level) { Of<LoggerImpl>(l).Level = level; }
    public static bool zy(Poco.Logger* l) { return aag(l, 1); }
    public static bool zz(Poco.Logger* l) { return aag(l, 2); }
    public static bool aaa(Poco.Logger* l) { return aag(l, 3); }
    public static bool aab(Poco.Logger* l) { return aag(l, 4); }
    public static bool aac(Poco.Logger* l) { return aag(l, 5); }
    public static bool aad(Poco.Logger* l) { return aag(l, 6); }
    public static bool aae(Poco.Logger* l) { return aag(l, 7); }
    public static bool aaf(Poco.Logger* l) { return aag(l, 8); }
    public static bool aag(Poco.Logger* l, int level) { return Of<LoggerImpl>(l).Level >= level; }
    /// <summary>~Message.</summary>
    public static void yw(Poco.Message* m) { }
    public static void aam(Poco.Message* a, Poco.Message* b)
    {
        MessageImpl x = Of<MessageImpl>(a), y = Of<MessageImpl>(b);
        var priority = x.Priority; x.Priority = y.Priority; y.Priority = priority;
        var text = x.Text; x.Text = y.Text; y.Text = text;
    }
    public static void aap(Poco.Message* m, Poco.Message.Priority priority) { Of<MessageImpl>(m).Priority = priority; }
    public static Poco.Message.Priority zv(Poco.Message* m) { return Of<MessageImpl>(m).Priority; }

    // --- stream types ---
    public static ts.StreamTypeCollection* StreamTypeRepository_Get(ts.StreamTypeRepository* r, string name)
    {
        var c = Of<StreamTypeRepositoryImpl>(r).Get(name);
        return c == null ? null : (ts.StreamTypeCollection*)c.P;
    }
    public static ts.StreamType* acj(ts.StreamTypeCollection* c, edge_client.utils.Version* versionDelta) { return (ts.StreamType*)Of<StreamTypeCollectionImpl>(c).PushNew().P; }
    public static void aci(edge_client.utils.StreamTypeCollectionRaw* c) { Of<StreamTypeCollectionImpl>(c).PopLatest(); }
    public static ts.StreamType* ach(edge_client.utils.StreamTypeCollectionRaw* c)
    {
        var t = Of<StreamTypeCollectionImpl>(c).Latest;
        return t == null ? null : (ts.StreamType*)t.P;
    }
    public static void ace(ts.StreamType* t, ushort id) { Of<StreamTypeImpl>(t).Remove(id); }
    public static ushort acg(ts.StreamType* t) { return Of<StreamTypeImpl>(t).NumEntries(); }
    public static void aco(ts.af* g) { Of<StreamTypeRepositoryImpl>(g).Clear(); }
    public static bool acp(ts.af* g) { return Of<StreamTypeRepositoryImpl>(g).IsEmpty(); }

    // --- stream repository and groups ---
    public static ts.StreamGroup* aby(ts.StreamRepository* r) { return (ts.StreamGroup*)Of<StreamRepositoryImpl>(r).Root.P; }
    public static bool aca(ts.StreamRepository* r) { return Of<StreamRepositoryImpl>(r).Root.IsEmpty(); }
    public static void acb(ts.StreamRepository* r) { Of<StreamRepositoryImpl>(r).Root.Clear(); }
    public static ts.Stream* StreamRepository_GetStream(ts.StreamRepository* r, string fullName)
    {
        var s = Of<StreamRepositoryImpl>(r).GetStream(fullName);
        return s == null ? null : (ts.Stream*)s.P;
    }
    public static void abc(ts.StreamGroupRaw* g) { Of<StreamGroupImpl>(g).Clear(); }
    public static bool abd(ts.StreamGroupRaw* g) { return Of<StreamGroupImpl>(g).IsEmpty(); }
    public static ts.StreamGroup* StreamGroup_AddGroup(ts.StreamGroup* g, string name) { return (ts.StreamGroup*)Of<StreamGroupImpl>(g).AddGroup(name).P; }
    public static ts.StreamGroup* StreamGroup_GetGroup(ts.StreamGroup* g, string name)
    {
        var group = Of<StreamGroupImpl>(g).GetGroup(name);
        return group == null ? null : (ts.StreamGroup*)group.P;
    }
    public static ts.Stream* StreamGroup_Get(ts.StreamGroup* g, string name)
    {
        var s = Of<StreamGroupImpl>(g).Get(name);
        return s == null ? null : (ts.Stream*)s.P;
    }
    /// <summary>Takes the stream over unless the name is taken (false; the stream there stays).</summary>
    public static bool StreamGroup_AddStream(ts.StreamGroup* g, string name, ts.Stream* s) { return Of<StreamGroupImpl>(g).AddStream(name, Of<StreamImpl>(s)); }

    // --- streams ---
    /// <summary>A new stream of the type holding up to maxSamples; a null slot when that is below 1.</summary>
    public static std.StreamRef* Stream_New(ts.StreamType* type, int maxSamples)
    {
        return (std.StreamRef*)Slot(maxSamples < 1 ? null : new StreamImpl(Of<StreamTypeImpl>(type), maxSamples));
    }
    public static void Stream_PushNew(ts.Stream* s, ts.SampleCallback fill)
    {
        Of<StreamImpl>(s).PushNew(sample => StreamImpl.Hand(sample, fill), null);
    }
    /// <summary>Hands over the newest sample; nothing is called when the stream is empty.</summary>
    public static void Stream_GetLatest(ts.Stream* s, ts.SampleCallback read)
    {
        var sample = Of<StreamImpl>(s).Latest();
        if (sample != null) StreamImpl.Hand(sample, read);
    }
    /// <summary>Hands over every sample, oldest first.</summary>
    public static void Stream_GetAll(ts.Stream* s, ts.SamplesCallback read)
    {
        var all = Of<StreamImpl>(s).All();
        var pointers = new ts.Sample*[all.Count];
        for (int i = 0; i < all.Count; i++)
            lock (all[i]) { all[i].Holders++; pointers[i] = (ts.Sample*)all[i].P; }
        try { read(pointers); }
        finally { foreach (var sample in all) StreamImpl.Drop(sample); }
    }
    /// <summary>changeType 0 calls back when a pushed sample differs from the one before, 1 on every push.</summary>
    public static void Stream_Subscribe(ts.Stream* s, int changeType, ts.SampleCallback callback) { Of<StreamImpl>(s).Subscribe(changeType, callback); }
    public static void abp(ts.Stream* s) { Of<StreamImpl>(s).PopLatest(); }
    /// <summary>Flags: 1 data, 2 subscriptions, 4 data here and in every proxied copy.</summary>
    public static void abr(ts.Stream* s, uint flags) { Of<StreamImpl>(s).Clear(flags, null); }
    public static int abs(ts.Stream* s) { return Of<StreamImpl>(s).MaxSamples; }
    public static bool abt(ts.Stream* s) { return Of<StreamImpl>(s).IsEmpty(); }

    // --- samples ---
    /// <summary>The entry's id, 0 when the sample's type has no such entry.</summary>
    public static ushort Sample_EntryId(ts.Sample* s, string name) { return Of<SampleImpl>(s).Type.EntryId(name); }
    /// <summary>0 set, 1 no such entry, 2 the value does not fit the entry.</summary>
    public static int Sample_Set(ts.Sample* s, ushort id, uint idx, object value) { return Of<SampleImpl>(s).Set(id, idx, value); }
    /// <summary>Kind: 's' string, 'c' int8, 'i' int32, 'f' float, 'b' bool; status as Sample_Set.</summary>
    public static int Sample_Get(ts.Sample* s, ushort id, uint idx, char kind, out object value) { return Of<SampleImpl>(s).Get(id, idx, (EntryKind)(byte)kind, out value); }
}
