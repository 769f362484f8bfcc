// Stand-in for the car-controller asset (RCC_CarControllerV3, RCC_Camera, RCC_UNetNetwork): no physics and
// no camera work, only the members the game's scripts use. The network structs carry the fields that
// src/Unity/GeneratedNetworkCode.cs writes and reads, and each synced list serializes its items through
// that file's methods for its item type.
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Unity;

public class RCC_CarControllerV3 : MonoBehaviour
{
    // The values travel as numbers; the game's scripts name none of them.
    public enum IndicatorsOn
    {
    }

    public enum WheelType
    {
    }

    public bool NGear;
    public bool semiAutomaticGear;
    // -1 is reverse, 0 the first gear.
    public int currentGear;

    public IEnumerator ChangeGear(int gear)
    {
        // The gear is set at once and the coroutine ends without yielding; the real controller's
        // ChangeGear waits out a shift delay before the new gear takes effect.
        currentGear = gear;
        yield break;
    }
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode
    {
        TPS
    }

    public CameraMode cameraMode;
    public GameObject playerCar;

    public void SetTarget(GameObject player)
    {
        playerCar = player;
    }
}

public class RCC_UNetNetwork
{
    public struct VehicleInput
    {
        public float gasInput, brakeInput, steerInput, handbrakeInput, boostInput, clutchInput, idleInput;
        public int gear, direction;
        public bool changingGear;
        public float fuelInput;
        public bool engineRunning, canGoReverseNow;
    }

    public struct VehicleLights
    {
        public bool lowBeamHeadLightsOn, highBeamHeadLightsOn;
        public RCC_CarControllerV3.IndicatorsOn indicatorsOn;
    }

    public struct VehicleTransform
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 rigidLinearVelocity, rigidAngularVelocity;
    }

    public struct VehicleConfigurations
    {
        public int gear, direction;
        public bool changingGear, semiAutomaticGear;
        public float fuelInput;
        public bool engineRunning;
        public float[] cambers;
        public bool applyEngineTorqueToExtraRearWheelColliders;
        public RCC_CarControllerV3.WheelType wheelTypeChoise;
        public float biasedWheelTorque;
        public bool canGoReverseNow;
        public float engineTorque, brakeTorque, minEngineRPM, maxEngineRPM, engineInertia;
        public bool useRevLimiter, useExhaustFlame, useClutchMarginAtFirstGear;
        public float highspeedsteerAngle, highspeedsteerAngleAtspeed;
        public float antiRollFrontHorizontal, antiRollRearHorizontal, antiRollVertical;
        public float maxspeed, engineHeat, engineHeatMultiplier;
        public int totalGears;
        public float gearShiftingDelay, gearShiftingThreshold, clutchInertia;
        public bool NGear;
        public float launched;
        public bool ABS, TCS, ESP, steeringHelper, tractionHelper, applyCounterSteering, useNOS, useTurbo;
    }

    public class SyncListVehicleInput : SyncListStruct<VehicleInput>
    {
        public override void SerializeItem(NetworkWriter writer, VehicleInput item)
        {
            GeneratedNetworkCode._WriteVehicleInput_RCC_UNetNetwork(writer, item);
        }

        public override VehicleInput DeserializeItem(NetworkReader reader)
        {
            return GeneratedNetworkCode._ReadVehicleInput_RCC_UNetNetwork(reader);
        }
    }

    public class SyncListVehicleLights : SyncListStruct<VehicleLights>
    {
        public override void SerializeItem(NetworkWriter writer, VehicleLights item)
        {
            GeneratedNetworkCode._WriteVehicleLights_RCC_UNetNetwork(writer, item);
        }

        public override VehicleLights DeserializeItem(NetworkReader reader)
        {
            return GeneratedNetworkCode._ReadVehicleLights_RCC_UNetNetwork(reader);
        }
    }

    public class SyncListVehicleTransform : SyncListStruct<VehicleTransform>
    {
        public override void SerializeItem(NetworkWriter writer, VehicleTransform item)
        {
            GeneratedNetworkCode._WriteVehicleTransform_RCC_UNetNetwork(writer, item);
        }

        public override VehicleTransform DeserializeItem(NetworkReader reader)
        {
            return GeneratedNetworkCode._ReadVehicleTransform_RCC_UNetNetwork(reader);
        }
    }

    public class SyncListVehicleConfigurations : SyncListStruct<VehicleConfigurations>
    {
        public override void SerializeItem(NetworkWriter writer, VehicleConfigurations item)
        {
            GeneratedNetworkCode._WriteVehicleConfigurations_RCC_UNetNetwork(writer, item);
        }

        public override VehicleConfigurations DeserializeItem(NetworkReader reader)
        {
            return GeneratedNetworkCode._ReadVehicleConfigurations_RCC_UNetNetwork(reader);
        }
    }
}
