/*
 * Declares an empty class whose parameterless constructor does nothing.
 */
using BrareRix.Classes;
using UnityEngine;

namespace BrareRix {
    public class MyClass {
        public MyClass() {
        }
    }
}
