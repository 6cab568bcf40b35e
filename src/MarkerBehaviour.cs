/*
 * Concrete subclass of MarkerAbstractBehaviour that adds no members.
 */
using UnityEngine;

public class MarkerBehaviour : MarkerAbstractBehaviour
{
}
