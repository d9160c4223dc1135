/*
 * Three revive states; NoRevive, listed first, is the zero default value.
 */
using UnityEngine;

public enum ReviveState
{
	NoRevive,
	Revive,
	ReviveUsed
}
