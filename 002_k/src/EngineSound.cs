/*
 * Engine sound states; None is 0, the default for unset fields.
 */
using UnityEngine;

public enum EngineSound { None, Start, NoThrottle, Continue, Idle }
