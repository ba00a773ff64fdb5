/*
 * Asset that relays menu requests as events. Each method only raises its event and leaves the
 * state property to the subscribers, and inspector edits raise Revalidate.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Menu State", menuName = "GGJ2022/UI/MenuState")]
public class MenuState : ScriptableObject
{
    public event Action Revalidate;
    public event Action<int> setState;
    public event Action<int> addState;
    public event Action<int> subtractState;

    public int state { get; set; }

    void OnValidate()
    {
        Revalidate?.Invoke();
    }

    public void SetState(int s)
    {
        setState?.Invoke(s);
    }

    public void AddState(int s)
    {
        addState?.Invoke(s);
    }

    public void SubtractState(int s)
    {
        subtractState?.Invoke(s);
    }
}
