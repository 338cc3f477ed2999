// Namespaces the combat files import that hold no type of this project.
namespace mud.animation { }
namespace mud.combat.buff.log { }
namespace mud.combat.delegates { }
namespace mud.combat.effect.config { }
namespace mud.combat.event_ { }
namespace mud.combat.missile.config { }
namespace mud.combat.propertymodifier { }
namespace mud.combat.result { }
namespace mud.combat.skill { }
namespace mud.combat.utility { }
namespace mud.effect { }
namespace mud.game.entity { }
namespace mud.navigation.obstacle { }
namespace mud.resource { }
namespace mud.utility.text { }
