/*
 * Names the states a turret can be in, marked serializable for the inspector.
 */
using UnityEngine;

[System.Serializable]
public enum TurretStates
{
	Ready,
	Aiming,
	Shooting,
	Waiting,
	Moving
};
