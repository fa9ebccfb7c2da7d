// A plain stand-in for LibPdIntegration's LibPdInstance and the Pure Data patch it runs: no audio,
// it prints one line for each message that the game sends its patch.
using System;
using UnityEngine;

public class LibPdInstance : MonoBehaviour
{
    public void SendFloat(string receiver, float value) => Console.WriteLine(FormattableString.Invariant($"pd float {receiver} {value}"));

    public void SendBang(string receiver) => Console.WriteLine("pd bang " + receiver);
}
