/*
 * Contract for objects whose damage dealing can be switched off and back on.
 */
using UnityEngine;

public interface IDamageDealable
{
    void Disable();
    void Enable();
}
