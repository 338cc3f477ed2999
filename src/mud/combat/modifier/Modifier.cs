/*
 * Holds one modifier as plain data: its type, target attribute, property and value.
 */
using mud.combat.attribute;

namespace mud.combat.modifier
{
	public class Modifier
	{
		public ModifierType modifierType;
		public AttributeType attributeType;
		public ModifierProperty modifierProperty;
		public float value;

		public Modifier()
		{
		}
	}
}
