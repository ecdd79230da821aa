/*
 * Wraps a consumable's item data with a count that can only go down, and builds one status effect
 * action per status effect entry of the item when constructed. Name, description and icon read
 * straight through to the item data.
 */
using System.Collections.Generic;
using System.Linq;
using Loot.Consumables;
using SolroRel.Abilities.StatusEffects;
using UnityEngine;

namespace SolroRel.ConsumableActions
{
  /// <summary>
  /// One stack of a consumable in the backpack during an encounter.
  /// </summary>
  public class RuntimeConsumableData
  {
    private readonly ConsumableItemData _baseItemData;
    private readonly List<IStatusEffectAction> _statusEffectActions;
    private int _quantity;

    public RuntimeConsumableData(ConsumableItemData baseItemData, int quantity)
    {
      _baseItemData = baseItemData;
      _quantity = quantity;
      _statusEffectActions = baseItemData.StatusEffectData.Select(statusEffectData => (IStatusEffectAction)new StatusEffectAction(statusEffectData)).ToList();
    }

    public ConsumableItemData BaseItemData => _baseItemData;
    public string Name => _baseItemData.Name;
    public string Description => _baseItemData.Description;
    public Sprite Icon => _baseItemData.Image;
    public int Quantity => _quantity;
    public List<IStatusEffectAction> StatusEffectActions => _statusEffectActions;

    public void DepleteQuantity()
    {
      // Stops at zero, so a stack of 0 stays 0, and a negative starting quantity is left as it is.
      if (_quantity > 0)
      {
        _quantity--;
      }
    }
  }
}
