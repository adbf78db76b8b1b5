/*
 * Declares one boolean query, Atacable_piedra, for implementing types to answer.
 */
using UnityEngine;

public interface Viajables{
	bool Atacable_piedra();
}
