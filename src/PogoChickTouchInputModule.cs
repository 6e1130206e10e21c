using UnityEngine.EventSystems;

public class PogoChickTouchInputModule : TouchInputModule
{
}
