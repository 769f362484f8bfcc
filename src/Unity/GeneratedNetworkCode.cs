/*
 * Converts the vehicle state records and synchronized lists declared in RCC_UNetNetwork to and
 * from the UNET byte stream. Every type has a read method and a write method that must walk the
 * same fields in the same order with the same encodings, because these methods write no field
 * names or tags. Lists and float arrays are framed as a 16-bit count followed by that many items,
 * and records are decoded field by field into a new value. Integers such as gear use packed
 * variable-length encoding, enums go out as Int32, and the configuration record embeds a counted
 * float array for cambers.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace Unity
{
/// <summary>
/// Static helpers only; they hold no state, so each call depends only on the reader or writer it is
/// given and that stream's position.
/// </summary>
public class GeneratedNetworkCode
{
    /// <summary>
    /// Reads a 16-bit count, empties the list, then adds that many items decoded by the list's own
    /// DeserializeItem; the count must come first because nothing else marks where the list ends.
    /// </summary>
    public static void _ReadStructSyncListVehicleTransform_RCC_UNetNetwork(NetworkReader reader, RCC_UNetNetwork.SyncListVehicleTransform instance)
    {
        ushort count = reader.ReadUInt16();
        instance.Clear();
        for (ushort i = 0; i < count;i += 1)
        {
            instance.AddInternal(instance.DeserializeItem(reader));
        }
    }
    /// <summary>
    /// Writes the layout the matching reader expects: the count as UInt16, then each item through
    /// SerializeItem in index order.
    /// </summary>
    public static void _WriteStructSyncListVehicleTransform_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleTransform value)
    {
        ushort count = (ushort)value.Count;
        writer.Write(count);
        for (ushort i = 0; i < count;i += 1)
        {
            value.SerializeItem(writer, value.GetItem(i));
        }
    }
    /// <summary>
    /// Same count-then-items layout as the transform list, for input records.
    /// </summary>
    public static void _ReadStructSyncListVehicleInput_RCC_UNetNetwork(NetworkReader reader, RCC_UNetNetwork.SyncListVehicleInput instance)
    {
        ushort count = reader.ReadUInt16();
        instance.Clear();
        for (ushort i = 0; i < count;i += 1)
        {
            instance.AddInternal(instance.DeserializeItem(reader));
        }
    }
    public static void _WriteStructSyncListVehicleInput_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleInput value)
    {
        ushort count = (ushort)value.Count;
        writer.Write(count);
        for (ushort i = 0; i < count;i += 1)
        {
            value.SerializeItem(writer, value.GetItem(i));
        }
    }
    /// <summary>
    /// A null array is written as count 0, which _ReadArraySingle_None turns into an empty array,
    /// so null and empty arrive the same. Example: {0.5, -1} goes out as a 2-byte count of 2 and
    /// two 4-byte floats, 10 bytes in all.
    /// </summary>
    public static void _WriteArraySingle_None(NetworkWriter writer, Single[] value)
    {
        if (value == null)
        {
            writer.Write((UInt16)0);
        }
        else
        {
            UInt16 count = (UInt16)value.Length;
            writer.Write(count);
            for (UInt16 i = 0; i < value.Length;  ++i)
            {
                writer.Write(value[i]);
            }
        }
    }
    /// <summary>
    /// The count is read as unsigned 16-bit, so it ranges from 0 to 65535 and is never negative;
    /// each element is one 4-byte float.
    /// </summary>
    public static Single[] _ReadArraySingle_None(NetworkReader reader)
    {
        Int32 count = reader.ReadUInt16();
        // Count 0 returns a fresh empty array rather than null.
        if (count == 0)
        {
            return new Single[0];
        }
        Single[] array = new Single[count];
        for (Int32 i = 0; i < count; i++)
        {
            array[i] = reader.ReadSingle();
        }
        return array;
    }
    /// <summary>
    /// The configuration list uses the same count-then-items framing.
    /// </summary>
    public static void _ReadStructSyncListVehicleConfigurations_RCC_UNetNetwork(NetworkReader reader, RCC_UNetNetwork.SyncListVehicleConfigurations instance)
    {
        ushort count = reader.ReadUInt16();
        instance.Clear();
        for (ushort i = 0; i < count;i += 1)
        {
            instance.AddInternal(instance.DeserializeItem(reader));
        }
    }
    public static void _WriteStructSyncListVehicleConfigurations_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleConfigurations value)
    {
        ushort count = (ushort)value.Count;
        writer.Write(count);
        for (ushort i = 0; i < count;i += 1)
        {
            value.SerializeItem(writer, value.GetItem(i));
        }
    }
    /// <summary>
    /// The lights list uses the same count-then-items framing.
    /// </summary>
    public static void _ReadStructSyncListVehicleLights_RCC_UNetNetwork(NetworkReader reader, RCC_UNetNetwork.SyncListVehicleLights instance)
    {
        ushort count = reader.ReadUInt16();
        instance.Clear();
        for (ushort i = 0; i < count;i += 1)
        {
            instance.AddInternal(instance.DeserializeItem(reader));
        }
    }
    public static void _WriteStructSyncListVehicleLights_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleLights value)
    {
        ushort count = (ushort)value.Count;
        writer.Write(count);
        for (ushort i = 0; i < count;i += 1)
        {
            value.SerializeItem(writer, value.GetItem(i));
        }
    }
    /// <summary>
    /// Fields are read in exactly the order _WriteVehicleInput_RCC_UNetNetwork writes them;
    /// reordering either side misaligns every later field. gear and direction arrive packed and are
    /// cast back to Int32.
    /// </summary>
    public static RCC_UNetNetwork.VehicleInput _ReadVehicleInput_RCC_UNetNetwork(NetworkReader reader)
    {
        return new RCC_UNetNetwork.VehicleInput
        {
            gasInput = reader.ReadSingle(), 
            brakeInput = reader.ReadSingle(), 
            steerInput = reader.ReadSingle(), 
            handbrakeInput = reader.ReadSingle(), 
            boostInput = reader.ReadSingle(), 
            clutchInput = reader.ReadSingle(), 
            idleInput = reader.ReadSingle(), 
            gear = (Int32)reader.ReadPackedUInt32(), 
            direction = (Int32)reader.ReadPackedUInt32(), 
            changingGear = reader.ReadBoolean(), 
            fuelInput = reader.ReadSingle(), 
            engineRunning = reader.ReadBoolean(), 
            canGoReverseNow = reader.ReadBoolean()
        };
    }
    /// <summary>
    /// Seven floats, then two packed integers, then booleans with the fuel float between them,
    /// matching the reader's order.
    /// </summary>
    public static void _WriteVehicleInput_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.VehicleInput value)
    {
        writer.Write(value.gasInput);
        writer.Write(value.brakeInput);
        writer.Write(value.steerInput);
        writer.Write(value.handbrakeInput);
        writer.Write(value.boostInput);
        writer.Write(value.clutchInput);
        writer.Write(value.idleInput);
        // The int is reinterpreted as UInt32 for packed encoding; a small gear like 3 takes one
        // byte, and -1 becomes 4294967295, which casts back to -1 on read.
        writer.WritePackedUInt32((UInt32)value.gear);
        writer.WritePackedUInt32((UInt32)value.direction);
        writer.Write(value.changingGear);
        writer.Write(value.fuelInput);
        writer.Write(value.engineRunning);
        writer.Write(value.canGoReverseNow);
    }
    /// <summary>
    /// Reads two booleans and the indicator state, which is stored as a plain 4-byte Int32 and cast
    /// back to the enum.
    /// </summary>
    public static RCC_UNetNetwork.VehicleLights _ReadVehicleLights_RCC_UNetNetwork(NetworkReader reader)
    {
        return new RCC_UNetNetwork.VehicleLights
        {
            lowBeamHeadLightsOn = reader.ReadBoolean(), 
            highBeamHeadLightsOn = reader.ReadBoolean(), 
            indicatorsOn = (RCC_CarControllerV3.IndicatorsOn)reader.ReadInt32()
        };
    }
    public static void _WriteVehicleLights_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.VehicleLights value)
    {
        writer.Write(value.lowBeamHeadLightsOn);
        writer.Write(value.highBeamHeadLightsOn);
        // The enum is written as its underlying integer, so both ends must use the same numeric
        // values for it.
        writer.Write((Int32)value.indicatorsOn);
    }
    /// <summary>
    /// Position and the two velocities are three floats each and rotation is four, read in this
    /// fixed order.
    /// </summary>
    public static RCC_UNetNetwork.VehicleTransform _ReadVehicleTransform_RCC_UNetNetwork(NetworkReader reader)
    {
        return new RCC_UNetNetwork.VehicleTransform
        {
            position = reader.ReadVector3(), 
            rotation = reader.ReadQuaternion(), 
            rigidLinearVelocity = reader.ReadVector3(), 
            rigidAngularVelocity = reader.ReadVector3()
        };
    }
    /// <summary>
    /// Same order as _ReadVehicleTransform_RCC_UNetNetwork: position, rotation, then linear and
    /// angular velocity.
    /// </summary>
    public static void _WriteVehicleTransform_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.VehicleTransform value)
    {
        writer.Write(value.position);
        writer.Write(value.rotation);
        writer.Write(value.rigidLinearVelocity);
        writer.Write(value.rigidAngularVelocity);
    }
    /// <summary>
    /// Largest record; its field order must match _WriteVehicleConfigurations_RCC_UNetNetwork one
    /// for one. cambers is read as a counted float array in the middle of the stream, so a count
    /// that disagrees with the data shifts every field after it.
    /// </summary>
    public static RCC_UNetNetwork.VehicleConfigurations _ReadVehicleConfigurations_RCC_UNetNetwork(NetworkReader reader)
    {
        return new RCC_UNetNetwork.VehicleConfigurations
        {
            gear = (Int32)reader.ReadPackedUInt32(), 
            direction = (Int32)reader.ReadPackedUInt32(), 
            changingGear = reader.ReadBoolean(), 
            semiAutomaticGear = reader.ReadBoolean(), 
            fuelInput = reader.ReadSingle(), 
            engineRunning = reader.ReadBoolean(), 
            cambers = _ReadArraySingle_None(reader), 
            applyEngineTorqueToExtraRearWheelColliders = reader.ReadBoolean(), 
            wheelTypeChoise = (RCC_CarControllerV3.WheelType)reader.ReadInt32(), 
            biasedWheelTorque = reader.ReadSingle(), 
            canGoReverseNow = reader.ReadBoolean(), 
            engineTorque = reader.ReadSingle(), 
            brakeTorque = reader.ReadSingle(), 
            minEngineRPM = reader.ReadSingle(), 
            maxEngineRPM = reader.ReadSingle(), 
            engineInertia = reader.ReadSingle(), 
            useRevLimiter = reader.ReadBoolean(), 
            useExhaustFlame = reader.ReadBoolean(), 
            useClutchMarginAtFirstGear = reader.ReadBoolean(), 
            highspeedsteerAngle = reader.ReadSingle(), 
            highspeedsteerAngleAtspeed = reader.ReadSingle(), 
            antiRollFrontHorizontal = reader.ReadSingle(), 
            antiRollRearHorizontal = reader.ReadSingle(), 
            antiRollVertical = reader.ReadSingle(), 
            maxspeed = reader.ReadSingle(), 
            engineHeat = reader.ReadSingle(), 
            engineHeatMultiplier = reader.ReadSingle(), 
            totalGears = (Int32)reader.ReadPackedUInt32(), 
            gearShiftingDelay = reader.ReadSingle(), 
            gearShiftingThreshold = reader.ReadSingle(), 
            clutchInertia = reader.ReadSingle(), 
            NGear = reader.ReadBoolean(), 
            launched = reader.ReadSingle(), 
            ABS = reader.ReadBoolean(), 
            TCS = reader.ReadBoolean(), 
            ESP = reader.ReadBoolean(), 
            steeringHelper = reader.ReadBoolean(), 
            tractionHelper = reader.ReadBoolean(), 
            applyCounterSteering = reader.ReadBoolean(), 
            useNOS = reader.ReadBoolean(), 
            useTurbo = reader.ReadBoolean()
        };
    }
    /// <summary>
    /// Writes the same count-then-floats layout as _WriteArraySingle_None, which is what
    /// _ReadArraySingle_None reads back for cambers.
    /// </summary>
    public static void _WriteArraySingle_Cambers(NetworkWriter writer, Single[] value)
    {
        if (value == null)
        {
            writer.Write((UInt16)0);
        }
        else
        {
            UInt16 count = (UInt16)value.Length;
            writer.Write(count);
            for (UInt16 i = 0; i < value.Length;  ++i)
            {
                writer.Write(value[i]);
            }
        }
    }
    /// <summary>
    /// Packed integers for gear, direction and totalGears, 4-byte writes for floats, one byte per
    /// boolean, and Int32 for wheelTypeChoise.
    /// </summary>
    public static void _WriteVehicleConfigurations_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.VehicleConfigurations value)
    {
        writer.WritePackedUInt32((UInt32)value.gear);
        writer.WritePackedUInt32((UInt32)value.direction);
        writer.Write(value.changingGear);
        writer.Write(value.semiAutomaticGear);
        writer.Write(value.fuelInput);
        writer.Write(value.engineRunning);
        // The variable-length cambers block sits here, so the reader decodes it before the
        // wheel-torque fields that follow.
        _WriteArraySingle_Cambers(writer, value.cambers);
        writer.Write(value.applyEngineTorqueToExtraRearWheelColliders);
        writer.Write((Int32)value.wheelTypeChoise);
        writer.Write(value.biasedWheelTorque);
        writer.Write(value.canGoReverseNow);
        writer.Write(value.engineTorque);
        writer.Write(value.brakeTorque);
        writer.Write(value.minEngineRPM);
        writer.Write(value.maxEngineRPM);
        writer.Write(value.engineInertia);
        writer.Write(value.useRevLimiter);
        writer.Write(value.useExhaustFlame);
        writer.Write(value.useClutchMarginAtFirstGear);
        writer.Write(value.highspeedsteerAngle);
        writer.Write(value.highspeedsteerAngleAtspeed);
        writer.Write(value.antiRollFrontHorizontal);
        writer.Write(value.antiRollRearHorizontal);
        writer.Write(value.antiRollVertical);
        writer.Write(value.maxspeed);
        writer.Write(value.engineHeat);
        writer.Write(value.engineHeatMultiplier);
        // totalGears is packed like gear and direction and read back with ReadPackedUInt32.
        writer.WritePackedUInt32((UInt32)value.totalGears);
        writer.Write(value.gearShiftingDelay);
        writer.Write(value.gearShiftingThreshold);
        writer.Write(value.clutchInertia);
        writer.Write(value.NGear);
        writer.Write(value.launched);
        writer.Write(value.ABS);
        writer.Write(value.TCS);
        writer.Write(value.ESP);
        writer.Write(value.steeringHelper);
        writer.Write(value.tractionHelper);
        writer.Write(value.applyCounterSteering);
        writer.Write(value.useNOS);
        writer.Write(value.useTurbo);
    }
}

}
