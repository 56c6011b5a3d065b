using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 一个无参数的事件, 可用于 UI 交互
/// </summary>
[System.Serializable]
public class VoidEvent : UnityEvent
{
}

/// <summary>
/// 单个参数是bool的事件, 可用于 UI 交互
/// </summary>
[System.Serializable]
public class BoolEvent : UnityEvent<bool>
{
}

/// <summary>
/// 单个参数是float的事件, 可用于 UI 交互
/// </summary>
[System.Serializable]
public class FloatEvent : UnityEvent<float>
{
}

/// <summary>
/// 单个参数是int的事件, 可用于 UI 交互
/// </summary>
[System.Serializable]
public class IntEvent : UnityEvent<int>
{
}

/// <summary>
/// 单个参数是Transform的事件, 可用于 UI 交互
/// </summary>
[System.Serializable]
public class TransformEvent : UnityEvent<Transform>
{
}

/// <summary>
/// 两个参数是Transform的事件, 可用于 UI 交互
/// </summary>
[System.Serializable]
public class TransformTransformEvent : UnityEvent<Transform, Transform>
{
}
