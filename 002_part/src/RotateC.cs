/// <summary>
/// Three rotation-control modes; Accelerometer and gyroscope take the implicit values 1 and 2.
/// </summary>
[System.Serializable]
public enum  RotateC{

Classic=0,
Accelerometer,
gyroscope
}
