/*
 * Declares an internal class that has no fields or methods.
 */
using UnityEngine;



internal class EmptyClass  {


}
