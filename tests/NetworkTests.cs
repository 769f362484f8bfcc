/*
 * Checks the GeneratedNetworkCode writers and readers for the four RCC_UNetNetwork vehicle
 * structs, for float arrays and for synced struct lists, by writing into a NetworkWriter and
 * reading its bytes back. Filled gives the public fields values that change with their position,
 * so a field read in the wrong order shifts a later value. Several values share one buffer and are
 * read back in the order they were written, which also shows that each reader consumes exactly its
 * own bytes. AssertSame then compares the results field by field.
 */
using System;
using System.Reflection;
using Unity;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class NetworkTests
{
    // Every field a distinct value, negative ints included, so a field read out of order shows.
    static T Filled<T>(int seed) where T : struct
    {
        // The struct is boxed once so that each SetValue changes this single copy; passing the
        // struct itself would box a new temporary on every call.
        object value = new T();
        int i = seed;
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            // The counter rises for every field, including types left unset, so with seed 0 the
            // first field gets 1 and the second gets 2.
            i++;
            if (field.FieldType == typeof(float))
                field.SetValue(value, i + 0.5f);
            else if (field.FieldType == typeof(int))
                field.SetValue(value, i % 2 == 0 ? -i : i * 1000);
            else if (field.FieldType == typeof(bool))
                field.SetValue(value, i % 3 != 0);
            else if (field.FieldType.IsEnum)
                field.SetValue(value, Enum.ToObject(field.FieldType, i));
            else if (field.FieldType == typeof(float[]))
                field.SetValue(value, new[] { -1.5f, 0, i });
            else if (field.FieldType == typeof(Vector3))
                field.SetValue(value, new Vector3(i, -i, 0.25f));
            else if (field.FieldType == typeof(Quaternion))
                field.SetValue(value, new Quaternion(0, 0.6f, 0, 0.8f));
        }
        return (T)value;
    }

    static void AssertSame(object expected, object actual)
    {
        // Only public fields are compared, read through reflection from both values.
        foreach (FieldInfo field in expected.GetType().GetFields())
            Assert.Equal(field.GetValue(expected), field.GetValue(actual));
    }

    static NetworkReader Sent(Action<NetworkWriter> write)
    {
        NetworkWriter writer = new NetworkWriter();
        write(writer);
        // The reader starts at the first byte the writer put down.
        return new NetworkReader(writer.ToArray());
    }

    [Fact]
    public void EachVehicleStructReadsBackWhatWasWritten()
    {
        RCC_UNetNetwork.VehicleInput input = Filled<RCC_UNetNetwork.VehicleInput>(0);
        RCC_UNetNetwork.VehicleLights lights = Filled<RCC_UNetNetwork.VehicleLights>(1);
        RCC_UNetNetwork.VehicleTransform move = Filled<RCC_UNetNetwork.VehicleTransform>(2);
        RCC_UNetNetwork.VehicleConfigurations setup = Filled<RCC_UNetNetwork.VehicleConfigurations>(3);
        // The four structs share one buffer, each with its own seed so that they hold different
        // values.
        NetworkReader reader = Sent(writer =>
        {
            GeneratedNetworkCode._WriteVehicleInput_RCC_UNetNetwork(writer, input);
            GeneratedNetworkCode._WriteVehicleLights_RCC_UNetNetwork(writer, lights);
            GeneratedNetworkCode._WriteVehicleTransform_RCC_UNetNetwork(writer, move);
            GeneratedNetworkCode._WriteVehicleConfigurations_RCC_UNetNetwork(writer, setup);
        });

        AssertSame(input, GeneratedNetworkCode._ReadVehicleInput_RCC_UNetNetwork(reader));
        AssertSame(lights, GeneratedNetworkCode._ReadVehicleLights_RCC_UNetNetwork(reader));
        AssertSame(move, GeneratedNetworkCode._ReadVehicleTransform_RCC_UNetNetwork(reader));
        AssertSame(setup, GeneratedNetworkCode._ReadVehicleConfigurations_RCC_UNetNetwork(reader));
    }

    [Fact]
    public void AMissingFloatArrayArrivesEmpty()
    {
        RCC_UNetNetwork.VehicleConfigurations setup = Filled<RCC_UNetNetwork.VehicleConfigurations>(0);
        // A null array is written inside a struct field as well as on its own.
        setup.cambers = null;
        NetworkReader reader = Sent(writer =>
        {
            GeneratedNetworkCode._WriteArraySingle_None(writer, null);
            GeneratedNetworkCode._WriteArraySingle_None(writer, new[] { 2.5f, -1 });
            GeneratedNetworkCode._WriteVehicleConfigurations_RCC_UNetNetwork(writer, setup);
        });

        // A null array reads back as an empty array, not null, and the array written after it
        // still reads back intact.
        Assert.Empty(GeneratedNetworkCode._ReadArraySingle_None(reader));
        Assert.Equal(new[] { 2.5f, -1 }, GeneratedNetworkCode._ReadArraySingle_None(reader));
        Assert.Empty(GeneratedNetworkCode._ReadVehicleConfigurations_RCC_UNetNetwork(reader).cambers);
    }

    static void ReadingReplaces<T, TList>(Action<NetworkWriter, TList> write, Action<NetworkReader, TList> read)
        where T : struct where TList : SyncListStruct<T>, new()
    {
        // The list to send holds two items, and the receiving list holds three different ones.
        TList sent = new TList();
        sent.AddInternal(Filled<T>(0));
        sent.AddInternal(Filled<T>(10));
        TList held = new TList();
        held.AddInternal(Filled<T>(20));
        held.AddInternal(Filled<T>(30));
        held.AddInternal(Filled<T>(40));

        // Reading into held must replace its contents: two items, equal to those sent, with the
        // third one gone.
        read(Sent(writer => write(writer, sent)), held);

        Assert.Equal(2, held.Count);
        AssertSame(sent.GetItem(0), held.GetItem(0));
        AssertSame(sent.GetItem(1), held.GetItem(1));
    }

    [Fact]
    public void ReadingASyncedListReplacesWhatItHeld()
    {
        // The same replace check runs for each of the four synced list types.
        ReadingReplaces<RCC_UNetNetwork.VehicleInput, RCC_UNetNetwork.SyncListVehicleInput>(
            GeneratedNetworkCode._WriteStructSyncListVehicleInput_RCC_UNetNetwork, GeneratedNetworkCode._ReadStructSyncListVehicleInput_RCC_UNetNetwork);
        ReadingReplaces<RCC_UNetNetwork.VehicleLights, RCC_UNetNetwork.SyncListVehicleLights>(
            GeneratedNetworkCode._WriteStructSyncListVehicleLights_RCC_UNetNetwork, GeneratedNetworkCode._ReadStructSyncListVehicleLights_RCC_UNetNetwork);
        ReadingReplaces<RCC_UNetNetwork.VehicleTransform, RCC_UNetNetwork.SyncListVehicleTransform>(
            GeneratedNetworkCode._WriteStructSyncListVehicleTransform_RCC_UNetNetwork, GeneratedNetworkCode._ReadStructSyncListVehicleTransform_RCC_UNetNetwork);
        ReadingReplaces<RCC_UNetNetwork.VehicleConfigurations, RCC_UNetNetwork.SyncListVehicleConfigurations>(
            GeneratedNetworkCode._WriteStructSyncListVehicleConfigurations_RCC_UNetNetwork, GeneratedNetworkCode._ReadStructSyncListVehicleConfigurations_RCC_UNetNetwork);
    }
}
