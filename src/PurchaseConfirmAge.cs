/*
 * Location for age confirmation with only its generic base behaviour.
 */
using UnityEngine;

public class PurchaseConfirmAge : LocationDefault<PurchaseConfirmAge> {}
