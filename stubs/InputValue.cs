// A plain stand-in for the Unity Input System's InputValue.
namespace UnityEngine.InputSystem;

public class InputValue
{
    readonly object value;
    public InputValue(object value) => this.value = value;
    public T Get<T>() => (T)value;
    public bool isPressed => Get<float>() >= 0.5f;
}
