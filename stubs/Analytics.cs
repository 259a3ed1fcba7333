// Stand-in for the view tracker component (Analytics). Nothing is sent: the views registered are
// kept on the component.
using System.Collections.Generic;
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public List<string> views;

    public void RegisterView(string view) { views.Add(view); }
}
