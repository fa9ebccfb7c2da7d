/*
 * Declares serializable UnityEvent subclasses for several argument signatures. Concrete
 * non-generic subclasses like these are what lets Unity serialize such events and wire them in the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class StringEvent : UnityEvent<string> {}


[System.Serializable]
public class StringFloatEvent : UnityEvent<string, float> {}

[System.Serializable]
public class StringStringEvent : UnityEvent<string, string> {}

[System.Serializable]
public class StringObjArrEvent : UnityEvent<string, object[]> {}

[System.Serializable]
public class StringStringObjArrEvent : UnityEvent<string, string, object[]> {}

[System.Serializable]
public class IntIntIntEvent : UnityEvent<int, int, int> {}

[System.Serializable]
public class IntIntEvent : UnityEvent<int, int> {}
