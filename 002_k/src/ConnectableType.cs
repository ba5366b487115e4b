/*
 * Seven connectable kinds, numbered 0 to 6 in declaration order.
 */
using UnityEngine;

public enum ConnectableType { LeftChassis, RightChassis, Wheel, Gun, Decoration, RearPowerup, DriverSeat }
