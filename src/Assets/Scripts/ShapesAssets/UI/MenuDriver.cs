/*
 * Shows one menu state at a time, activating its GameObject and background object and hiding the
 * others, and each frame hands that state's pill settings to a Pill component. A MenuState holds
 * the current index and raises events that this driver answers while enabled; ExecuteAlways and
 * OnValidate make the same view update in the editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

[ExecuteAlways]
public class MenuDriver : MonoBehaviour
{
    [Serializable]
    public class State
    {
        [Serializable]
        public class Pill
        {
            public bool usePill = true;
            public string text = "empty pill";
            public UnityEvent pillClick;
            public Vector3 pos;
            public Vector3 start = Vector3.left;
            public Vector3 end = Vector3.right;
        }

        public GameObject activeGameObject;
        public GameObject backgroundPosObject;
        public Pill pill = new Pill();
    }

    public List<State> states = new List<State>();
    public MenuState m;
    public float transitionSpeed;
    public Pill pill;

    /// <summary>
    /// Rebuilt on every access; m.state indexes this filtered list rather than states, so entries
    /// without an activeGameObject are skipped.
    /// </summary>
    public List<State> activeStates => states.Where(s => s.activeGameObject).ToList();

    public void Revalidate()
    {
        if (!m)
            return;
        for (int i = 0; i < activeStates.Count; i++)
        {
            activeStates[i].activeGameObject.SetActive(i == m.state);
            if (activeStates[i].backgroundPosObject)
                activeStates[i].backgroundPosObject.SetActive(i == m.state);
        }
    }

    void Update()
    {
        if (!m)
            return;
        if (pill)
        {
            // Null when m.state is past the last active state, which makes the Pill's Update do
            // nothing.
            pill.activePill = activeStates.Count > m.state ? activeStates[m.state].pill : null;
        }
    }

    public void SetState(int s)
    {
        if (!m)
            return;
        m.state = s;
        Revalidate();
    }

    public void AddState(int s)
    {
        if (!m)
            return;
        // The step is taken only if the result stays below states.Count: with 3 states at index 1,
        // AddState(2) leaves it at 1; Revalidate runs either way.
        if (m.state + s < states.Count)
            m.state += s;
        Revalidate();
    }

    public void SubtractState(int s)
    {
        if (!m)
            return;
        if (m.state - s >= 0)
            m.state -= s;
        Revalidate();
    }

    void OnValidate()
    {
        Revalidate();
    }

    void OnEnable()
    {
        if (!m)
            return;
        m.Revalidate += Revalidate;
        m.addState += AddState;
        m.subtractState += SubtractState;
        m.setState += SetState;
    }

    void OnDisable()
    {
        if (!m)
            return;
        m.Revalidate -= Revalidate;
        m.addState -= AddState;
        m.subtractState -= SubtractState;
        m.setState -= SetState;
    }
}
