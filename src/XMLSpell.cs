/*
 * Reads an XML skill file and turns each Skill element into a SkillConfig tree. Load finds the
 * Skills root and passes each Skill to XMLSkillParser. That parser descends through a chain of
 * private parsers that each switch on the element's Type attribute and fill one config object.
 * Buffs and missiles can hold a nested Spell, so the chain is recursive, and every level receives
 * the SkillConfig being built as ctx. Across the whole descent ctx carries two pieces of shared
 * state: index, a running counter folded into every buff ID, and prefabs, a list of asset names
 * without repeats.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using mud.combat.action;
using mud.combat.spell;
using mud.combat.buff;
using mud.combat.layout;
using mud.combat.aura;
using mud.combat.region;
using mud.combat;
using mud.combat.trigger;
using mud.combat.condition;
using mud.combat.missile;
using mud.combat.physics;

/// <summary>
/// Besides the skills map, parse state lives on the SkillConfig passed down as ctx. One instance
/// can therefore load several files in turn, as long as their skill IDs do not repeat.
/// </summary>
public class XMLSpell
{
    /// <summary>
    /// Keyed by each Skill's ID attribute and filled only by Load; this class never removes
    /// entries.
    /// </summary>
    public Dictionary<int, SkillConfig> skills = new Dictionary<int, SkillConfig>();

    public XMLSpell() { }

    /// <summary>
    /// Reads the file at path and registers every Skill element directly under the Skills root. A
    /// missing file is ignored without error and leaves skills unchanged. Loading is not
    /// all-or-nothing: if any required attribute is absent or malformed, the exception escapes, and
    /// skills added before that point stay in both the dictionary and the manager.
    /// </summary>
    public void Load(string path)
    {
        // File.Exists also returns false for an empty or invalid path, so those cases return
        // without loading anything.
        if (File.Exists(path))
        {
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load throws XmlException on malformed XML, before anything has been
            // added.
            doc.Load(path);

            // The root element must be named Skills; otherwise SelectSingleNode returns null and
            // reading ChildNodes throws NullReferenceException. Only direct children of the root
            // are scanned, so Skill elements nested deeper are not found.
            XmlNodeList nodes = doc.SelectSingleNode("Skills").ChildNodes;
            foreach (XmlNode node in nodes)
            {
                // Other children, including XML comments whose Name is #comment, are skipped by
                // name before any attribute is read.
                if (node.Name.Equals("Skill"))
                {
                    // The returned config carries its own prefabs and modifiers lists and the
                    // final value of its index counter, whatever the Skill's children contained.
                    var config = XMLSkillParser(node);
                    if (config != null)
                    {
                        // The local map is filled first. Dictionary.Add throws ArgumentException
                        // on a repeated ID, in this file or from an earlier Load on the same
                        // instance. In that case the manager call below is not reached for that
                        // skill, and the rest of the file is not read.
                        skills.Add(config.id, config);
                        SkillConfigManager.Add(config.id, config);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends prefab unless it is null, empty or already present, so the list keeps first-seen
    /// order without repeats. Contains uses ordinal string equality, so names that differ only in
    /// letter case count as distinct.
    /// </summary>
    private void RegisterPrefabs(List<string> prefabs, string prefab)
    {
        if (!string.IsNullOrEmpty(prefab))
        {
            if (!prefabs.Contains(prefab))
            {
                prefabs.Add(prefab);
            }
        }
    }

    /// <summary>
    /// Builds one SkillConfig from a Skill element. Top-level attributes are read first, then the
    /// prefabs and modifiers lists are created, and only then are the children parsed. Every
    /// attribute read here is required: XmlAttributeCollection's indexer returns null for a missing
    /// name, and .Value then throws NullReferenceException.
    /// </summary>
    private SkillConfig XMLSkillParser(XmlNode XMLSkill)
    {
        SkillConfig skill = new SkillConfig();

        // int.Parse throws FormatException on text such as 12a and OverflowException outside the
        // Int32 range; either ends the whole Load.
        skill.id = int.Parse(XMLSkill.Attributes["ID"].Value);
        // Resets the per-skill buff counter. XMLBuffIDParser adds this value into each buff ID and
        // then increments it. The first buff parsed anywhere under this skill, even inside a
        // nested spell or missile, gets 0, the next gets 1, and so on in document order.
        skill.index = 0;

        string skillType = XMLSkill.Attributes["Type"].Value;
        // String switches compare case-sensitively, so General does not match GENERAL and falls to
        // the default branch.
        switch (skillType)
        {
            case "INVALID":
                skill.skillType = SkillType.INVALID;
                break;
            case "GENERAL":
                skill.skillType = SkillType.GENERAL;
                break;
            case "COMMON":
                skill.skillType = SkillType.COMMON;
                break;
            case "ULTIMATE":
                skill.skillType = SkillType.ULTIMATE;
                break;
            case "RUNE":
                skill.skillType = SkillType.RUNE;
                break;
            // An unrecognised Type falls back to INVALID instead of failing, so a misspelt value
            // loads as an INVALID skill without any error.
            default:
                skill.skillType = SkillType.INVALID;
                break;
        }

        // Value kept when the skill's spell is absent or not COMMON; the child loop below
        // overwrites it from a COMMON spell's Interrupt.
        skill.casting = 0.0f;
        // Cooldown, Mana, Energy and AttackRange are stored as read, with no scaling. Mana must be
        // a whole number, while the other three accept fractions.
        skill.cooldown = float.Parse(XMLSkill.Attributes["Cooldown"].Value);
        skill.mana = int.Parse(XMLSkill.Attributes["Mana"].Value);
        skill.energy = float.Parse(XMLSkill.Attributes["Energy"].Value);
        skill.attackRange = float.Parse(XMLSkill.Attributes["AttackRange"].Value);

        // SkillTipsType is matched by exact spelling in the same way as Type, with INVALID for
        // anything unknown.
        string skillTipsType = XMLSkill.Attributes["SkillTipsType"].Value;
        switch (skillTipsType)
        {
            case "INVALID":
                skill.skillTipsType = SkillTipsType.INVALID;
                break;
            case "CIRCLE_FIXED":
                skill.skillTipsType = SkillTipsType.CIRCLE_FIXED;
                break;
            case "CIRCLE_ASSIGN":
                skill.skillTipsType = SkillTipsType.CIRCLE_ASSIGN;
                break;
            case "SECTOR_ASSIGN":
                skill.skillTipsType = SkillTipsType.SECTOR_ASSIGN;
                break;
            case "DIRECTION":
                skill.skillTipsType = SkillTipsType.DIRECTION;
                break;
            default:
                skill.skillTipsType = SkillTipsType.INVALID;
                break;
        }

        // Range is divided by 250 after parsing, while AttackRange above stays unscaled. For
        // example, Range=500 gives 2.0 and Range=125 gives 0.5; a negative value stays negative.
        skill.range = float.Parse(XMLSkill.Attributes["Range"].Value);
        skill.range /= 250.0f;

        // Stored as given; if non-empty it is also appended to prefabs once all children are
        // parsed, at the end of this method.
        skill.skillTipEffect = XMLSkill.Attributes["SkillTipEffect"].Value;

        // SkillTarget has ten named values. A name outside them, or one written in other letter
        // case, becomes INVALID.
        string skillTarget = XMLSkill.Attributes["SkillTarget"].Value;
        switch (skillTarget)
        {
            case "INVALID":
                skill.skillTarget = SkillTarget.INVALID;
                break;
            case "SELF":
                skill.skillTarget = SkillTarget.SELF;
                break;
            case "ENEMY":
                skill.skillTarget = SkillTarget.ENEMY;
                break;
            case "TEAMMATE":
                skill.skillTarget = SkillTarget.TEAMMATE;
                break;
            case "ANY":
                skill.skillTarget = SkillTarget.ANY;
                break;
            case "SELFPOSITION":
                skill.skillTarget = SkillTarget.SELFPOSITION;
                break;
            case "ENEMYPOSITION":
                skill.skillTarget = SkillTarget.ENEMYPOSITION;
                break;
            case "TEAMMATEPOSITION":
                skill.skillTarget = SkillTarget.TEAMMATEPOSITION;
                break;
            case "ANYPOSITION":
                skill.skillTarget = SkillTarget.ANYPOSITION;
                break;
            case "BLINK":
                skill.skillTarget = SkillTarget.BLINK;
                break;
            default:
                skill.skillTarget = SkillTarget.INVALID;
                break;
        }

        // bool.Parse accepts True or False in any letter case, with surrounding whitespace; 1 or
        // yes throw FormatException.
        skill.passive = bool.Parse(XMLSkill.Attributes["Passive"].Value);

        // CastCondition recognises COMMON, INJURED and HASENEMY.
        string castCondition = XMLSkill.Attributes["CastCondition"].Value;
        switch (castCondition)
        {
            case "COMMON":
                skill.castCondition = CastCondition.COMMON;
                break;
            case "INJURED":
                skill.castCondition = CastCondition.INJURED;
                break;
            case "HASENEMY":
                skill.castCondition = CastCondition.HASENEMY;
                break;
            // Unlike the other enum switches in this method, the fallback here is COMMON, not
            // INVALID.
            default:
                skill.castCondition = CastCondition.COMMON;
                break;
        }

        // Name, Icon and Info are copied verbatim; an empty attribute gives an empty string, not
        // null.
        skill.name = XMLSkill.Attributes["Name"].Value;

        skill.icon = XMLSkill.Attributes["Icon"].Value;

        skill.info = XMLSkill.Attributes["Info"].Value;

        // Only Spell and Modifiers children are handled, in document order; other element names
        // are ignored.
        XmlNodeList nodes = XMLSkill.ChildNodes;
        // Created before the loop because nested buff, missile and projectile parsers add names to
        // ctx.prefabs, and ctx is this same object. Moving this after the loop would leave them
        // writing to a null list.
        skill.prefabs = new List<string>();
        skill.modifiers = new List<int>();
        foreach (XmlNode node in nodes)
        {
            if (node.Name.Equals("Spell"))
            {
                // The skill itself is passed as ctx, so every nested parser shares its index and
                // prefabs. With several Spell children the last one is kept. A later Spell whose
                // Type is INVALID or unknown sets spell back to null, while the earlier one's
                // assets and buff indices stay recorded and casting keeps its earlier value.
                skill.spell = XMLSpellParser(node, skill);
                if (skill.spell != null)
                {
                    // Only COMMON spells supply a casting time: skill.casting copies the spell's
                    // Interrupt, so Interrupt=0.8 gives casting 0.8. Other spell types leave
                    // casting at 0, or at a value set by an earlier Spell child.
                    switch (skill.spell.spellType)
                    {
                        case SpellType.COMMON:
                            skill.casting = ((CommonSpellConfig)skill.spell).interrupt;
                            break;
                    }
                }
            }
            else if (node.Name.Equals("Modifiers"))
            {
                // Every child of Modifiers is read as a modifier whatever its element name, so
                // each one must carry an integer ID attribute.
                XmlNodeList childNodes = node.ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    int modifier = int.Parse(childNode.Attributes["ID"].Value);
                    // IDs of zero or below are dropped. The rest are kept in document order, and
                    // repeated IDs are not filtered.
                    if (modifier > 0)
                    {
                        skill.modifiers.Add(modifier);
                    }
                }
            }
        }

        // The tip effect is appended last, after every nested asset name. It goes in by Add rather
        // than RegisterPrefabs, so it is not compared with names already in the list.
        if (!string.IsNullOrEmpty(skill.skillTipEffect))
        {
            skill.prefabs.Add(skill.skillTipEffect);
        }

        return skill;
    }

    /// <summary>
    /// Returns null for Type INVALID or any unknown type; callers either drop that null or store it
    /// as is. Only COMMON builds a config, from Interrupt, InterruptTypes and its Trigger children.
    /// It is called for a skill's own Spell and, recursively, for spells inside buffs and missiles,
    /// each time with the outer skill as ctx.
    /// </summary>
    private ISpellConfig XMLSpellParser(XmlNode XMLSpell, SkillConfig ctx)
    {
        // The Spell's Type selects the config class; COMMON is the only type that yields one here.
        string type = XMLSpell.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "COMMON":
                CommonSpellConfig config = new CommonSpellConfig();
                config.spellType = SpellType.COMMON;
                // Interrupt is stored on the spell. XMLSkillParser also copies it into the skill's
                // casting, but only for the skill's direct Spell child; spells nested in buffs or
                // missiles do not change casting.
                config.interrupt = float.Parse(XMLSpell.Attributes["Interrupt"].Value);
                // InterruptTypes is a list of names separated by '|', turned into a bit mask by
                // XMLInterruptTypesParser. The attribute must exist even when its value is empty.
                config.interruptTypes = XMLInterruptTypesParser(XMLSpell.Attributes["InterruptTypes"].Value);

                // Triggers whose Type is INVALID or unknown come back null and are left out. The
                // array can therefore be shorter than the number of Trigger elements, and it is
                // empty rather than null when none remain.
                List<ITriggerConfig> triggers = new List<ITriggerConfig>();
                XmlNodeList nodes = XMLSpell.ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    if (node.Name.Equals("Trigger"))
                    {
                        ITriggerConfig trigger = XMLTriggerParser(node, ctx);
                        if (trigger != null)
                        {
                            triggers.Add(trigger);
                        }
                    }
                }
                config.triggers = triggers.ToArray();

                return config;
        }

        return null;
    }

    /// <summary>
    /// Dispatches on the Trigger's Type. Every type built here reads Delay and InterruptTypes; the
    /// other attributes and the children examined depend on the type, as noted per case. Children
    /// with other names are ignored, and null conditions and actions are dropped, so each resulting
    /// array holds only built configs.
    /// </summary>
    private ITriggerConfig XMLTriggerParser(XmlNode XMLTrigger, SkillConfig ctx)
    {
        string type = XMLTrigger.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            // TIMER reads only Delay and InterruptTypes and examines no children, so Action
            // elements placed under it are not parsed.
            case "TIMER":
                {
                    TimerTriggerConfig config = new TimerTriggerConfig();
                    config.triggerType = TriggerType.TIMER;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);
                    return config;
                }
            // SINGLE collects its Action children in document order and has no conditions.
            case "SINGLE":
                {
                    SingleTriggerConfig config = new SingleTriggerConfig();
                    config.triggerType = TriggerType.SINGLE;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);

                    List<IActionConfig> actions = new List<IActionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Action"))
                        {
                            var action = XMLActionParser(node, ctx);
                            if (action != null)
                            {
                                actions.Add(action);
                            }
                        }
                    }
                    config.actions = actions.ToArray();

                    return config;
                }
            // SINGLE_CRITICAL adds a Criticals child: its Interval attribute goes to
            // config.interval and its Modifier children go to criticals. With several Criticals
            // elements, the IDs from all of them accumulate while the last Interval wins.
            case "SINGLE_CRITICAL":
                {
                    SingleCriticalTriggerConfig config = new SingleCriticalTriggerConfig();
                    config.triggerType = TriggerType.SINGLE_CRITICAL;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);

                    List<int> criticals = new List<int>();
                    List<IActionConfig> actions = new List<IActionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Criticals"))
                        {
                            var interval = float.Parse(node.Attributes["Interval"].Value);
                            config.interval = interval;

                            XmlNodeList childNodes = node.ChildNodes;
                            foreach (XmlNode childNode in childNodes)
                            {
                                // Inside Criticals only elements named Modifier are read, and
                                // unlike the skill's Modifiers list, IDs of zero or below are
                                // kept.
                                if (childNode.Name.Equals("Modifier"))
                                {
                                    criticals.Add(int.Parse(childNode.Attributes["ID"].Value));
                                }
                            }
                        }
                        else if (node.Name.Equals("Action"))
                        {
                            IActionConfig action = XMLActionParser(node, ctx);
                            if (action != null)
                            {
                                actions.Add(action);
                            }
                        }
                    }
                    config.criticals = criticals.ToArray();
                    config.actions = actions.ToArray();

                    return config;
                }
            // REGION adds a boolean Target and a SearchType, plus Condition and Action children
            // kept in two separate arrays, each in document order.
            case "REGION":
                {
                    RegionTriggerConfig config = new RegionTriggerConfig();
                    config.triggerType = TriggerType.REGION;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);
                    // Target goes through bool.Parse, so it must read True or False in some letter
                    // case.
                    config.target = bool.Parse(XMLTrigger.Attributes["Target"].Value);

                    // Unknown SearchType values become INVALID. The same mapping is written out
                    // separately in each searching trigger below and in XMLAuraParser, so each
                    // copy has to be changed on its own.
                    string searchType = XMLTrigger.Attributes["SearchType"].Value;
                    switch (searchType)
                    {
                        case "INVALID":
                            config.searchType = SearchType.INVALID;
                            break;
                        case "SELF":
                            config.searchType = SearchType.SELF;
                            break;
                        case "ENEMY":
                            config.searchType = SearchType.ENEMY;
                            break;
                        case "TEAMMATE":
                            config.searchType = SearchType.TEAMMATE;
                            break;
                        case "ALL":
                            config.searchType = SearchType.ALL;
                            break;
                        default:
                            config.searchType = SearchType.INVALID;
                            break;
                    }

                    List<IConditionConfig> conditions = new List<IConditionConfig>();
                    List<IActionConfig> actions = new List<IActionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Condition"))
                        {
                            var condition = XMLConditionParser(node, ctx);
                            if (condition != null)
                            {
                                conditions.Add(condition);
                            }
                        }
                        else if (node.Name.Equals("Action"))
                        {
                            var action = XMLActionParser(node, ctx);
                            if (action != null)
                            {
                                actions.Add(action);
                            }
                        }
                    }
                    config.conditions = conditions.ToArray();
                    config.actions = actions.ToArray();

                    return config;
                }
            // ROT is REGION plus a float RepeatRate and an integer RepeatCount. RepeatCount=2.5
            // would throw, because int.Parse accepts no fractional part.
            case "ROT":
                {
                    ROTTriggerConfig config = new ROTTriggerConfig();
                    config.triggerType = TriggerType.ROT;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.repeatRate = float.Parse(XMLTrigger.Attributes["RepeatRate"].Value);
                    config.repeatCount = int.Parse(XMLTrigger.Attributes["RepeatCount"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);
                    config.target = bool.Parse(XMLTrigger.Attributes["Target"].Value);

                    string searchType = XMLTrigger.Attributes["SearchType"].Value;
                    switch (searchType)
                    {
                        case "INVALID":
                            config.searchType = SearchType.INVALID;
                            break;
                        case "SELF":
                            config.searchType = SearchType.SELF;
                            break;
                        case "ENEMY":
                            config.searchType = SearchType.ENEMY;
                            break;
                        case "TEAMMATE":
                            config.searchType = SearchType.TEAMMATE;
                            break;
                        case "ALL":
                            config.searchType = SearchType.ALL;
                            break;
                        default:
                            config.searchType = SearchType.INVALID;
                            break;
                    }

                    List<IConditionConfig> conditions = new List<IConditionConfig>();
                    List<IActionConfig> actions = new List<IActionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Condition"))
                        {
                            var condition = XMLConditionParser(node, ctx);
                            if (condition != null)
                            {
                                conditions.Add(condition);
                            }
                        }
                        else if (node.Name.Equals("Action"))
                        {
                            var action = XMLActionParser(node, ctx);
                            if (action != null)
                            {
                                actions.Add(action);
                            }
                        }
                    }
                    config.conditions = conditions.ToArray();
                    config.actions = actions.ToArray();

                    return config;
                }
            // REGION_RANDOM is REGION plus an integer SearchCount, read after SearchType.
            case "REGION_RANDOM":
                {
                    RegionRandomTriggerConfig config = new RegionRandomTriggerConfig();
                    config.triggerType = TriggerType.REGION_RANDOM;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);
                    config.target = bool.Parse(XMLTrigger.Attributes["Target"].Value);

                    string searchType = XMLTrigger.Attributes["SearchType"].Value;
                    switch (searchType)
                    {
                        case "INVALID":
                            config.searchType = SearchType.INVALID;
                            break;
                        case "SELF":
                            config.searchType = SearchType.SELF;
                            break;
                        case "ENEMY":
                            config.searchType = SearchType.ENEMY;
                            break;
                        case "TEAMMATE":
                            config.searchType = SearchType.TEAMMATE;
                            break;
                        case "ALL":
                            config.searchType = SearchType.ALL;
                            break;
                        default:
                            config.searchType = SearchType.INVALID;
                            break;
                    }

                    config.searchCount = int.Parse(XMLTrigger.Attributes["SearchCount"].Value);

                    List<IConditionConfig> conditions = new List<IConditionConfig>();
                    List<IActionConfig> actions = new List<IActionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Condition"))
                        {
                            var condition = XMLConditionParser(node, ctx);
                            if (condition != null)
                            {
                                conditions.Add(condition);
                            }
                        }
                        else if (node.Name.Equals("Action"))
                        {
                            var action = XMLActionParser(node, ctx);
                            if (action != null)
                            {
                                actions.Add(action);
                            }
                        }
                    }
                    config.conditions = conditions.ToArray();
                    config.actions = actions.ToArray();

                    return config;
                }
            // REGION_RANDOM_CRITICAL reads no Target and, unlike SINGLE_CRITICAL, ignores any
            // Interval on its Criticals element. From its children it gathers Modifier IDs,
            // conditions and actions.
            case "REGION_RANDOM_CRITICAL":
                {
                    RegionRandomCriticalTriggerConfig config = new RegionRandomCriticalTriggerConfig();
                    config.triggerType = TriggerType.REGION_RANDOM_CRITICAL;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);

                    string searchType = XMLTrigger.Attributes["SearchType"].Value;
                    switch (searchType)
                    {
                        case "INVALID":
                            config.searchType = SearchType.INVALID;
                            break;
                        case "SELF":
                            config.searchType = SearchType.SELF;
                            break;
                        case "ENEMY":
                            config.searchType = SearchType.ENEMY;
                            break;
                        case "TEAMMATE":
                            config.searchType = SearchType.TEAMMATE;
                            break;
                        case "ALL":
                            config.searchType = SearchType.ALL;
                            break;
                        default:
                            config.searchType = SearchType.INVALID;
                            break;
                    }

                    List<int> criticals = new List<int>();
                    List<IConditionConfig> conditions = new List<IConditionConfig>();
                    List<IActionConfig> actions = new List<IActionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Criticals"))
                        {
                            XmlNodeList childNodes = node.ChildNodes;
                            foreach (XmlNode childNode in childNodes)
                            {
                                if (childNode.Name.Equals("Modifier"))
                                {
                                    criticals.Add(int.Parse(childNode.Attributes["ID"].Value));
                                }
                            }
                        }
                        else if (node.Name.Equals("Condition"))
                        {
                            var condition = XMLConditionParser(node, ctx);
                            if (condition != null)
                            {
                                conditions.Add(condition);
                            }
                        }
                        else if (node.Name.Equals("Action"))
                        {
                            var action = XMLActionParser(node, ctx);
                            if (action != null)
                            {
                                actions.Add(action);
                            }
                        }
                    }
                    config.criticals = criticals.ToArray();
                    config.conditions = conditions.ToArray();
                    config.actions = actions.ToArray();

                    return config;
                }
            // RROT combines ROT's RepeatRate and RepeatCount with REGION_RANDOM's SearchCount.
            case "RROT":
                {
                    RROTTriggerConfig config = new RROTTriggerConfig();
                    config.triggerType = TriggerType.RROT;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.repeatRate = float.Parse(XMLTrigger.Attributes["RepeatRate"].Value);
                    config.repeatCount = int.Parse(XMLTrigger.Attributes["RepeatCount"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);
                    config.target = bool.Parse(XMLTrigger.Attributes["Target"].Value);

                    string searchType = XMLTrigger.Attributes["SearchType"].Value;
                    switch (searchType)
                    {
                        case "INVALID":
                            config.searchType = SearchType.INVALID;
                            break;
                        case "SELF":
                            config.searchType = SearchType.SELF;
                            break;
                        case "ENEMY":
                            config.searchType = SearchType.ENEMY;
                            break;
                        case "TEAMMATE":
                            config.searchType = SearchType.TEAMMATE;
                            break;
                        case "ALL":
                            config.searchType = SearchType.ALL;
                            break;
                        default:
                            config.searchType = SearchType.INVALID;
                            break;
                    }

                    config.searchCount = int.Parse(XMLTrigger.Attributes["SearchCount"].Value);

                    List<IConditionConfig> conditions = new List<IConditionConfig>();
                    List<IActionConfig> actions = new List<IActionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Condition"))
                        {
                            var condition = XMLConditionParser(node, ctx);
                            if (condition != null)
                            {
                                conditions.Add(condition);
                            }
                        }
                        else if (node.Name.Equals("Action"))
                        {
                            var action = XMLActionParser(node, ctx);
                            if (action != null)
                            {
                                actions.Add(action);
                            }
                        }
                    }
                    config.conditions = conditions.ToArray();
                    config.actions = actions.ToArray();

                    return config;
                }
            // LIGHTNINGCHAIN splits its children into Stage elements. Stage ID 1 supplies decay1
            // and actions1; Stage ID 2 supplies decay2, conditions2 and actions2. Stages with
            // other IDs are skipped after their ID is parsed, and children outside a Stage are
            // ignored.
            case "LIGHTNINGCHAIN":
                {
                    LightningChainTriggerConfig config = new LightningChainTriggerConfig();
                    config.triggerType = TriggerType.LIGHTNINGCHAIN;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    // RepeatRate, RepeatCount, Target and SearchType sit on the trigger element
                    // itself, not on the stages; there is no SearchCount.
                    config.repeatRate = float.Parse(XMLTrigger.Attributes["RepeatRate"].Value);
                    config.repeatCount = int.Parse(XMLTrigger.Attributes["RepeatCount"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);
                    config.target = bool.Parse(XMLTrigger.Attributes["Target"].Value);

                    string searchType = XMLTrigger.Attributes["SearchType"].Value;
                    switch (searchType)
                    {
                        case "INVALID":
                            config.searchType = SearchType.INVALID;
                            break;
                        case "SELF":
                            config.searchType = SearchType.SELF;
                            break;
                        case "ENEMY":
                            config.searchType = SearchType.ENEMY;
                            break;
                        case "TEAMMATE":
                            config.searchType = SearchType.TEAMMATE;
                            break;
                        case "ALL":
                            config.searchType = SearchType.ALL;
                            break;
                        default:
                            config.searchType = SearchType.INVALID;
                            break;
                    }

                    List<IActionConfig> actions1 = new List<IActionConfig>();
                    List<IActionConfig> actions2 = new List<IActionConfig>();
                    List<IConditionConfig> confitions2 = new List<IConditionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Stage"))
                        {
                            // A Stage needs an integer ID even when that ID is neither 1 nor 2 and
                            // the stage is then ignored.
                            int stage = int.Parse(node.Attributes["ID"].Value);
                            // Stage 1 reads only Action children, so a Condition placed here is
                            // not parsed. Two Stage 1 elements both add to actions1, and the
                            // second Decay overwrites the first.
                            if (stage == 1)
                            {
                                config.decay1 = float.Parse(node.Attributes["Decay"].Value);

                                XmlNodeList nodes2 = node.ChildNodes;
                                foreach (XmlNode node2 in nodes2)
                                {
                                    if (node2.Name.Equals("Action"))
                                    {
                                        var action = XMLActionParser(node2, ctx);
                                        if (action != null)
                                        {
                                            actions1.Add(action);
                                        }
                                    }
                                }
                            }
                            else if (stage == 2)
                            {
                                // Stage 2 is the only place where this trigger reads conditions.
                                config.decay2 = float.Parse(node.Attributes["Decay"].Value);

                                XmlNodeList nodes2 = node.ChildNodes;
                                foreach (XmlNode node2 in nodes2)
                                {
                                    if (node2.Name.Equals("Condition"))
                                    {
                                        var condition = XMLConditionParser(node2, ctx);
                                        if (condition != null)
                                        {
                                            confitions2.Add(condition);
                                        }
                                    }
                                    else if (node2.Name.Equals("Action"))
                                    {
                                        var action = XMLActionParser(node2, ctx);
                                        if (action != null)
                                        {
                                            actions2.Add(action);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Without a Stage 2 element, decay2 keeps the config type's initial value, and
                    // conditions2 and actions2 become empty arrays.
                    config.actions1 = actions1.ToArray();
                    config.actions2 = actions2.ToArray();
                    config.conditions2 = confitions2.ToArray();

                    return config;
                }
            // The FATALBONDS trigger uses the same two-stage layout as LIGHTNINGCHAIN but reads no
            // Decay and no RepeatRate. At the trigger level it takes RepeatCount, Target and
            // SearchType.
            case "FATALBONDS":
                {
                    FatalBondsTriggerConfig config = new FatalBondsTriggerConfig();
                    config.triggerType = TriggerType.FATALBONDS;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.repeatCount = int.Parse(XMLTrigger.Attributes["RepeatCount"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);
                    config.target = bool.Parse(XMLTrigger.Attributes["Target"].Value);

                    string searchType = XMLTrigger.Attributes["SearchType"].Value;
                    switch (searchType)
                    {
                        case "INVALID":
                            config.searchType = SearchType.INVALID;
                            break;
                        case "SELF":
                            config.searchType = SearchType.SELF;
                            break;
                        case "ENEMY":
                            config.searchType = SearchType.ENEMY;
                            break;
                        case "TEAMMATE":
                            config.searchType = SearchType.TEAMMATE;
                            break;
                        case "ALL":
                            config.searchType = SearchType.ALL;
                            break;
                        default:
                            config.searchType = SearchType.INVALID;
                            break;
                    }

                    List<IActionConfig> actions1 = new List<IActionConfig>();
                    List<IActionConfig> actions2 = new List<IActionConfig>();
                    List<IConditionConfig> confitions2 = new List<IConditionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Stage"))
                        {
                            int stage = int.Parse(node.Attributes["ID"].Value);
                            if (stage == 1)
                            {
                                XmlNodeList nodes2 = node.ChildNodes;
                                foreach (XmlNode node2 in nodes2)
                                {
                                    if (node2.Name.Equals("Action"))
                                    {
                                        var action = XMLActionParser(node2, ctx);
                                        if (action != null)
                                        {
                                            actions1.Add(action);
                                        }
                                    }
                                }
                            }
                            else if (stage == 2)
                            {
                                XmlNodeList nodes2 = node.ChildNodes;
                                foreach (XmlNode node2 in nodes2)
                                {
                                    if (node2.Name.Equals("Condition"))
                                    {
                                        var condition = XMLConditionParser(node2, ctx);
                                        if (condition != null)
                                        {
                                            confitions2.Add(condition);
                                        }
                                    }
                                    else if (node2.Name.Equals("Action"))
                                    {
                                        var action = XMLActionParser(node2, ctx);
                                        if (action != null)
                                        {
                                            actions2.Add(action);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    config.actions1 = actions1.ToArray();
                    config.actions2 = actions2.ToArray();
                    config.conditions2 = confitions2.ToArray();

                    return config;
                }
            // BREAK takes Delay, InterruptTypes and flat Condition and Action children, with no
            // Target or SearchType.
            case "BREAK":
                {
                    BreakTriggerConfig config = new BreakTriggerConfig();
                    config.triggerType = TriggerType.BREAK;
                    config.delay = float.Parse(XMLTrigger.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLTrigger.Attributes["InterruptTypes"].Value);
                    List<IConditionConfig> conditions = new List<IConditionConfig>();
                    List<IActionConfig> actions = new List<IActionConfig>();
                    XmlNodeList nodes = XMLTrigger.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Condition"))
                        {
                            var condition = XMLConditionParser(node, ctx);
                            if (condition != null)
                            {
                                conditions.Add(condition);
                            }
                        }
                        else if (node.Name.Equals("Action"))
                        {
                            var action = XMLActionParser(node, ctx);
                            if (action != null)
                            {
                                actions.Add(action);
                            }
                        }
                    }
                    config.conditions = conditions.ToArray();
                    config.actions = actions.ToArray();
                    return config;
                }
        }

        // Reached for Type values not listed above; the calling loops drop the null.
        return null;
    }

    /// <summary>
    /// Builds a trigger condition. REGION reads ConditionSearchType and at most one effective
    /// Region and Layout child. LEVELFIGHT reads nothing beyond its Type. INVALID and unknown types
    /// yield null.
    /// </summary>
    private IConditionConfig XMLConditionParser(XmlNode XMLCondition, SkillConfig ctx)
    {
        string type = XMLCondition.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "REGION":
                {
                    RegionConditionConfig config = new RegionConditionConfig();
                    config.conditionType = ConditionType.REGION;

                    // ConditionSearchType recognises ATTACKER, ATTACKEE and POSITION; anything
                    // else becomes INVALID.
                    string conditionSearchType = XMLCondition.Attributes["ConditionSearchType"].Value;
                    switch (conditionSearchType)
                    {
                        case "INVALID":
                            config.conditionSearchType = ConditionSearchType.INVALID;
                            break;
                        case "ATTACKER":
                            config.conditionSearchType = ConditionSearchType.ATTACKER;
                            break;
                        case "ATTACKEE":
                            config.conditionSearchType = ConditionSearchType.ATTACKEE;
                            break;
                        case "POSITION":
                            config.conditionSearchType = ConditionSearchType.POSITION;
                            break;
                        default:
                            config.conditionSearchType = ConditionSearchType.INVALID;
                            break;
                    }

                    XmlNodeList nodes = XMLCondition.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        // With several Region children, the last non-null one wins, and a Region
                        // that parses to null does not clear an earlier one. Without any Region
                        // child, region keeps the config's initial value.
                        if (node.Name.Equals("Region"))
                        {
                            var region = XMLRegionParser(node, ctx);
                            if (region != null)
                            {
                                config.region = region;
                            }
                        }
                        else if (node.Name.Equals("Layout"))
                        {
                            // With several Layout children, the last one wins.
                            var layout = XMLLayoutParser(node);
                            if (layout != null)
                            {
                                config.layout = layout;
                            }
                        }
                    }

                    return config;
                }
            case "LEVELFIGHT":
                {
                    LevelFightConditionConfig config = new LevelFightConditionConfig();
                    config.conditionType = ConditionType.LEVELFIGHT;
                    return config;
                }
        }

        return null;
    }

    /// <summary>
    /// Maps a Region element to a shape config. SINGLE and MAP take no attributes. LINE reads
    /// Offset and Length, RECTANGLE reads Offset, Height and Width, SECTOR reads Offset, Radius and
    /// Angle, and CIRCLE reads Offset and Radius. Values are stored as read, without the division
    /// applied to the skill's Range, and INVALID or unknown types return null.
    /// </summary>
    private IRegionConfig XMLRegionParser(XmlNode XMLRegion, SkillConfig ctx)
    {
        string type = XMLRegion.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "SINGLE":
                {
                    SingleRegionConfig config = new SingleRegionConfig();
                    config.regionType = RegionType.SINGLE;
                    return config;
                }
            case "LINE":
                {
                    LineRegionConfig config = new LineRegionConfig();
                    config.regionType = RegionType.LINE;
                    config.offset = float.Parse(XMLRegion.Attributes["Offset"].Value);
                    config.length = float.Parse(XMLRegion.Attributes["Length"].Value);
                    return config;
                }
            case "RECTANGLE":
                {
                    RectangleRegionConfig config = new RectangleRegionConfig();
                    config.regionType = RegionType.RECTANGLE;
                    config.offset = float.Parse(XMLRegion.Attributes["Offset"].Value);
                    config.height = float.Parse(XMLRegion.Attributes["Height"].Value);
                    config.width = float.Parse(XMLRegion.Attributes["Width"].Value);
                    return config;
                }
            case "SECTOR":
                {
                    SectorRegionConfig config = new SectorRegionConfig();
                    config.regionType = RegionType.SECTOR;
                    config.offset = float.Parse(XMLRegion.Attributes["Offset"].Value); ;
                    config.radius = float.Parse(XMLRegion.Attributes["Radius"].Value);
                    config.angle = float.Parse(XMLRegion.Attributes["Angle"].Value);
                    return config;
                }
            case "CIRCLE":
                {
                    CircleRegionConfig config = new CircleRegionConfig();
                    config.regionType = RegionType.CIRCLE;
                    config.offset = float.Parse(XMLRegion.Attributes["Offset"].Value);
                    config.radius = float.Parse(XMLRegion.Attributes["Radius"].Value);
                    return config;
                }
            case "MAP":
                {
                    MapRegionConfig config = new MapRegionConfig();
                    config.regionType = RegionType.MAP;
                    return config;
                }
        }

        return null;
    }

    /// <summary>
    /// Builds one action. BUFF, AURA and the three missile types read Caster and then parse their
    /// matching child elements. The two animation types read timing attributes and clip names.
    /// INVALID and unknown types return null, and the trigger parsers drop that null.
    /// </summary>
    private IActionConfig XMLActionParser(XmlNode XMLAction, SkillConfig ctx)
    {
        string type = XMLAction.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "BUFF":
                {
                    BuffActionConfig config = new BuffActionConfig();
                    config.actionType = ActionType.BUFF;
                    // Every action type built here reads Caster first, so the attribute is
                    // required on all of them.
                    config.caster = bool.Parse(XMLAction.Attributes["Caster"].Value);

                    // Buff children are parsed in document order. That order fixes each buff's low
                    // ID bits, because XMLBuffIDParser numbers buffs from the shared ctx.index.
                    List<IBuffConfig> buffs = new List<IBuffConfig>();
                    XmlNodeList nodes = XMLAction.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Buff"))
                        {
                            // Null buffs, from an INVALID or unknown Type, are dropped. They never
                            // advanced ctx.index, because XMLBuffParser returns before computing
                            // an ID for them.
                            var buff = XMLBuffParser(node, ctx);
                            if (buff != null)
                            {
                                buffs.Add(buff);
                            }
                        }
                    }
                    config.buffs = buffs.ToArray();

                    return config;
                }
            case "AURA":
                {
                    AuraActionConfig config = new AuraActionConfig();
                    config.actionType = ActionType.AURA;
                    config.caster = bool.Parse(XMLAction.Attributes["Caster"].Value);

                    // Aura children carry their own ID attribute instead of a computed one, so
                    // they do not advance ctx.index.
                    List<IAuraConfig> auras = new List<IAuraConfig>();
                    XmlNodeList nodes = XMLAction.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Aura"))
                        {
                            var aura = XMLAuraParser(node, ctx);
                            if (aura != null)
                            {
                                auras.Add(aura);
                            }
                        }
                    }
                    config.auras = auras.ToArray();

                    return config;
                }
            // ANIMATION reads Rotation, Casting, Backswing, Spell, SpellCastingType and Speed.
            // Here Spell is a float attribute, not a nested spell element.
            case "ANIMATION":
                {
                    AnimationActionConfig config = new AnimationActionConfig();
                    config.actionType = ActionType.ANIMATION;
                    config.caster = bool.Parse(XMLAction.Attributes["Caster"].Value);
                    config.rotation = bool.Parse(XMLAction.Attributes["Rotation"].Value);
                    config.casting = float.Parse(XMLAction.Attributes["Casting"].Value);
                    config.backswing = float.Parse(XMLAction.Attributes["Backswing"].Value);
                    config.spell = float.Parse(XMLAction.Attributes["Spell"].Value);
                    // Unknown casting type names fall back to IMMOVABLE in SpellCastingTypeParser.
                    config.spellCastingType = SpellCastingTypeParser(XMLAction.Attributes["SpellCastingType"].Value);
                    config.speed = float.Parse(XMLAction.Attributes["Speed"].Value);

                    // Clip children are collected by their Name attribute in document order.
                    // Elements with other names are ignored, an empty Name is kept as an empty
                    // string, and clip names are not added to prefabs.
                    List<string> clipnames = new List<string>();
                    XmlNodeList nodes = XMLAction.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Clip"))
                        {
                            clipnames.Add(node.Attributes["Name"].Value);
                        }
                    }
                    config.clipnames = clipnames.ToArray();

                    return config;
                }
            // FIXEDANIMATION reads the same attributes as ANIMATION, plus Hide and Show.
            case "FIXEDANIMATION":
                {
                    FixedAnimationActionConfig config = new FixedAnimationActionConfig();
                    config.actionType = ActionType.FIXEDANIMATION;
                    config.caster = bool.Parse(XMLAction.Attributes["Caster"].Value);
                    config.rotation = bool.Parse(XMLAction.Attributes["Rotation"].Value);
                    config.casting = float.Parse(XMLAction.Attributes["Casting"].Value);
                    config.backswing = float.Parse(XMLAction.Attributes["Backswing"].Value);
                    config.spell = float.Parse(XMLAction.Attributes["Spell"].Value);
                    config.spellCastingType = SpellCastingTypeParser(XMLAction.Attributes["SpellCastingType"].Value);
                    config.speed = float.Parse(XMLAction.Attributes["Speed"].Value);
                    config.hide = float.Parse(XMLAction.Attributes["Hide"].Value);
                    config.show = float.Parse(XMLAction.Attributes["Show"].Value);

                    List<string> clipnames = new List<string>();
                    XmlNodeList nodes = XMLAction.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Clip"))
                        {
                            clipnames.Add(node.Attributes["Name"].Value);
                        }
                    }
                    config.clipnames = clipnames.ToArray();

                    return config;
                }
            // The three missile actions parse their children the same way. Each Missile element's
            // own Type picks its config class, so the action type does not limit which kind of
            // missile it holds.
            case "MISSILE":
                {
                    MissileActionConfig config = new MissileActionConfig();
                    config.actionType = ActionType.MISSILE;
                    config.caster = bool.Parse(XMLAction.Attributes["Caster"].Value);

                    List<IMissileConfig> missiles = new List<IMissileConfig>();
                    XmlNodeList nodes = XMLAction.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Missile"))
                        {
                            var missile = XMLMissileParser(node, ctx);
                            if (missile != null)
                            {
                                missiles.Add(missile);
                            }
                        }
                    }
                    config.missiles = missiles.ToArray();

                    return config;
                }
            case "TRACEMISSILE":
                {
                    TraceMissileActionConfig config = new TraceMissileActionConfig();
                    config.actionType = ActionType.TRACEMISSILE;
                    config.caster = bool.Parse(XMLAction.Attributes["Caster"].Value);

                    List<IMissileConfig> missiles = new List<IMissileConfig>();
                    XmlNodeList nodes = XMLAction.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Missile"))
                        {
                            var missile = XMLMissileParser(node, ctx);
                            if (missile != null)
                            {
                                missiles.Add(missile);
                            }
                        }
                    }
                    config.missiles = missiles.ToArray();

                    return config;
                }
            case "BEZIERMISSILE":
                {
                    BezierMissileActionConfig config = new BezierMissileActionConfig();
                    config.actionType = ActionType.BEZIERMISSILE;
                    config.caster = bool.Parse(XMLAction.Attributes["Caster"].Value);

                    List<IMissileConfig> missiles = new List<IMissileConfig>();
                    XmlNodeList nodes = XMLAction.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Missile"))
                        {
                            var missile = XMLMissileParser(node, ctx);
                            if (missile != null)
                            {
                                missiles.Add(missile);
                            }
                        }
                    }
                    config.missiles = missiles.ToArray();

                    return config;
                }
        }

        return null;
    }

    /// <summary>
    /// Maps the three known names; anything else, including lowercase spellings, returns IMMOVABLE.
    /// </summary>
    private SpellCastingType SpellCastingTypeParser(string XMLSpellCastingType)
    {
        switch (XMLSpellCastingType)
        {
            case "IMMOVABLE":
                return SpellCastingType.IMMOVABLE;
            case "REMOVABLE":
                return SpellCastingType.REMOVABLE;
            case "CONTINUOUS":
                return SpellCastingType.CONTINUOUS;
        }

        return SpellCastingType.IMMOVABLE;
    }

    /// <summary>
    /// Builds one buff from its Type. Each built buff first calls XMLBuffIDParser, which reads
    /// AssociationType, SubType, OperatorType, StateType and Priority and advances ctx.index, so
    /// those five attributes are required on all of them. AUDIO, PARTICLE, ANIMATION, MESH and
    /// THUNDERLINE register their BuffName in ctx.prefabs, and SUMMON registers SpawnFX. INVALID
    /// and unknown types return null without touching ctx.index.
    /// </summary>
    private IBuffConfig XMLBuffParser(XmlNode XMLBuff, SkillConfig ctx)
    {
        string type = XMLBuff.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "AUDIO":
                {
                    AudioBuffConfig config = new AudioBuffConfig();
                    config.buffType = BuffType.AUDIO;
                    // The ID encodes this buff's AssociationType attribute, not its Type, so the
                    // two can differ.
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    // BuffName and ClipName are both kept, but only BuffName is registered as a
                    // prefab.
                    config.buffname = XMLBuff.Attributes["BuffName"].Value;
                    config.clipname = XMLBuff.Attributes["ClipName"].Value;
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    // Only Layout children are read; a later one replaces an earlier one, and
                    // without any, layout keeps the config's initial value.
                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Layout"))
                        {
                            config.layout = XMLLayoutParser(node);
                        }
                    }

                    // Registered after the children are parsed; the name goes in only if it is
                    // non-empty and not already listed.
                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "PARTICLE":
                {
                    ParticleBuffConfig config = new ParticleBuffConfig();
                    config.buffType = BuffType.PARTICLE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.buffname = XMLBuff.Attributes["BuffName"].Value;
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Layout"))
                        {
                            config.layout = XMLLayoutParser(node);
                        }
                    }

                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "ANIMATION":
                {
                    AnimationBuffConfig config = new AnimationBuffConfig();
                    config.buffType = BuffType.ANIMATION;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.buffname = XMLBuff.Attributes["BuffName"].Value;
                    config.clipname = XMLBuff.Attributes["ClipName"].Value;
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Layout"))
                        {
                            config.layout = XMLLayoutParser(node);
                        }
                    }

                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "MESH":
                {
                    MeshBuffConfig config = new MeshBuffConfig();
                    config.buffType = BuffType.MESH;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.buffname = XMLBuff.Attributes["BuffName"].Value;
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Layout"))
                        {
                            config.layout = XMLLayoutParser(node);
                        }
                    }

                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            // THUNDERLINE reads line parameters: Strike and Section are integers, and Frequency,
            // Amplitude, Thickness and LightIntensity are floats.
            case "THUNDERLINE":
                {
                    ThunderLineBuffConfig config = new ThunderLineBuffConfig();
                    config.buffType = BuffType.THUNDERLINE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.buffname = XMLBuff.Attributes["BuffName"].Value;
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    config.frequency = float.Parse(XMLBuff.Attributes["Frequency"].Value);
                    config.amplitude = float.Parse(XMLBuff.Attributes["Amplitude"].Value);
                    config.strike = int.Parse(XMLBuff.Attributes["Strike"].Value);
                    config.section = int.Parse(XMLBuff.Attributes["Section"].Value);
                    config.thickness = float.Parse(XMLBuff.Attributes["Thickness"].Value);
                    // Colour channels are written as 0 to 255 in the file and stored divided by
                    // 255. For example, Red=255 gives 1.0 and Red=51 gives 0.2; values above 255
                    // give components above 1.0, since nothing clamps them.
                    config.color.r = float.Parse(XMLBuff.Attributes["Red"].Value) / 255.0f;
                    config.color.g = float.Parse(XMLBuff.Attributes["Green"].Value) / 255.0f;
                    config.color.b = float.Parse(XMLBuff.Attributes["Blue"].Value) / 255.0f;
                    config.color.a = float.Parse(XMLBuff.Attributes["Alpha"].Value) / 255.0f;
                    config.lightIntensity = float.Parse(XMLBuff.Attributes["LightIntensity"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    // The first Layout child goes to layoutA, and every later one overwrites
                    // layoutB. With three Layout elements, the third ends up in layoutB and the
                    // second is not kept.
                    int layoutIndex = 0;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Layout"))
                        {
                            if (layoutIndex == 0)
                            {
                                config.layoutA = XMLLayoutParser(node);
                                ++layoutIndex;
                            }
                            else
                            {
                                config.layoutB = XMLLayoutParser(node);
                            }
                        }
                    }

                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            // COMMON reads Delay and one modifier ID from its Modifier children. With several, the
            // last ID wins; without one, modifier keeps the config's initial value.
            case "COMMON":
                {
                    CommonBuffConfig config = new CommonBuffConfig();
                    config.buffType = BuffType.COMMON;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }

                    return config;
                }
            // COT reads the same as COMMON plus Duration.
            case "COT":
                {
                    COTBuffConfig config = new COTBuffConfig();
                    config.buffType = BuffType.COT;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }

                    return config;
                }
            // DAMAGE reads the same as COMMON: Delay, InterruptTypes and one Modifier ID.
            case "DAMAGE":
                {
                    DamageBuffConfig config = new DamageBuffConfig();
                    config.buffType = BuffType.DAMAGE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }
                    return config;
                }
            // DOT reads RepeatRate and RepeatCount and up to two modifier IDs.
            case "DOT":
                {
                    DOTBuffConfig config = new DOTBuffConfig();
                    config.buffType = BuffType.DOT;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.repeatRate = float.Parse(XMLBuff.Attributes["RepeatRate"].Value);
                    config.repeatCount = int.Parse(XMLBuff.Attributes["RepeatCount"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    // flag is true while modifier1 is unset. The first Modifier child fills
                    // modifier1, and every later one overwrites modifier2, so with three children
                    // the third ID ends up in modifier2.
                    bool flag = true;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            if (flag)
                            {
                                config.modifier1 = int.Parse(node.Attributes["ID"].Value);
                                flag = false;
                            }
                            else
                            {
                                config.modifier2 = int.Parse(node.Attributes["ID"].Value);
                            }
                        }
                    }
                    return config;
                }
            // HEAL reads the same fields as DAMAGE.
            case "HEAL":
                {
                    HealBuffConfig config = new HealBuffConfig();
                    config.buffType = BuffType.HEAL;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }
                    return config;
                }
            // HOT reads the same fields as DOT, with the same first-then-last handling of Modifier
            // children.
            case "HOT":
                {
                    HOTBuffConfig config = new HOTBuffConfig();
                    config.buffType = BuffType.HOT;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.repeatRate = float.Parse(XMLBuff.Attributes["RepeatRate"].Value);
                    config.repeatCount = int.Parse(XMLBuff.Attributes["RepeatCount"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    bool flag = true;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            if (flag)
                            {
                                config.modifier1 = int.Parse(node.Attributes["ID"].Value);
                                flag = false;
                            }
                            else
                            {
                                config.modifier2 = int.Parse(node.Attributes["ID"].Value);
                            }
                        }
                    }
                    return config;
                }
            // STUN reads only Delay, Duration and InterruptTypes besides its ID. FREEZE, SILENCE,
            // DISARM, ENSNARE, ETHEREAL, INVULNERABILITY, PHYSICALIMMUNITY, MAGICIMMUNITY, TAUNT,
            // BLIND, IMPRISONMENT and STATEIMMUNITY below have the same shape and differ only in
            // config class and BuffType.
            case "STUN":
                {
                    StunBuffConfig config = new StunBuffConfig();
                    config.buffType = BuffType.STUN;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "FREEZE":
                {
                    FreezeBuffConfig config = new FreezeBuffConfig();
                    config.buffType = BuffType.FREEZE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            // BEATOFF, KNOCK and KNOCKDOWN share one shape: float Speed and Time in place of
            // Duration.
            case "BEATOFF":
                {
                    BeatOffBuffConfig config = new BeatOffBuffConfig();
                    config.buffType = BuffType.BEATOFF;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.speed = float.Parse(XMLBuff.Attributes["Speed"].Value);
                    config.time = float.Parse(XMLBuff.Attributes["Time"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "KNOCK":
                {
                    KnockBuffConfig config = new KnockBuffConfig();
                    config.buffType = BuffType.KNOCK;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.speed = float.Parse(XMLBuff.Attributes["Speed"].Value);
                    config.time = float.Parse(XMLBuff.Attributes["Time"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "KNOCKDOWN":
                {
                    KnockdownBuffConfig config = new KnockdownBuffConfig();
                    config.buffType = BuffType.KNOCKDOWN;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.speed = float.Parse(XMLBuff.Attributes["Speed"].Value);
                    config.time = float.Parse(XMLBuff.Attributes["Time"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "SILENCE":
                {
                    SilenceBuffConfig config = new SilenceBuffConfig();
                    config.buffType = BuffType.SILENCE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "DISARM":
                {
                    DisarmBuffConfig config = new DisarmBuffConfig();
                    config.buffType = BuffType.DISARM;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "ENSNARE":
                {
                    EnsnareBuffConfig config = new EnsnareBuffConfig();
                    config.buffType = BuffType.ENSNARE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "ETHEREAL":
                {
                    EtherealBuffConfig config = new EtherealBuffConfig();
                    config.buffType = BuffType.ETHEREAL;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "INVULNERABILITY":
                {
                    InvulnerabilityBuffConfig config = new InvulnerabilityBuffConfig();
                    config.buffType = BuffType.INVULNERABILITY;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "PHYSICALIMMUNITY":
                {
                    PhysicalImmunityBuffConfig config = new PhysicalImmunityBuffConfig();
                    config.buffType = BuffType.PHYSICALIMMUNITY;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "MAGICIMMUNITY":
                {
                    MagicImmunityBuffConfig config = new MagicImmunityBuffConfig();
                    config.buffType = BuffType.MAGICIMMUNITY;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "TAUNT":
                {
                    TauntBuffConfig config = new TauntBuffConfig();
                    config.buffType = BuffType.TAUNT;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "BLIND":
                {
                    BlindBuffConfig config = new BlindBuffConfig();
                    config.buffType = BuffType.BLIND;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            // ENCHANTMENT is a duration buff with one Modifier ID; the last Modifier child wins.
            case "ENCHANTMENT":
                {
                    EnchantmentBuffConfig config = new EnchantmentBuffConfig();
                    config.buffType = BuffType.ENCHANTMENT;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }

                    return config;
                }
            // SUMMON reads integer SummonID, Amount and Level and float Radius, Interval1,
            // Interval2 and Interval3. SpawnFX is a string, and it is what gets registered as a
            // prefab.
            case "SUMMON":
                {
                    SummonBuffConfig config = new SummonBuffConfig();
                    config.buffType = BuffType.SUMMON;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.summonID = int.Parse(XMLBuff.Attributes["SummonID"].Value);
                    config.amount = int.Parse(XMLBuff.Attributes["Amount"].Value);
                    config.radius = float.Parse(XMLBuff.Attributes["Radius"].Value);
                    config.level = int.Parse(XMLBuff.Attributes["Level"].Value);
                    config.interval1 = float.Parse(XMLBuff.Attributes["Interval1"].Value);
                    config.spawnFX = XMLBuff.Attributes["SpawnFX"].Value;
                    config.interval2 = float.Parse(XMLBuff.Attributes["Interval2"].Value);
                    config.interval3 = float.Parse(XMLBuff.Attributes["Interval3"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    // An empty SpawnFX is skipped by RegisterPrefabs, so a summon without a spawn
                    // effect adds nothing.
                    RegisterPrefabs(ctx.prefabs, config.spawnFX);
                    return config;
                }
            // REINCARNATION reads Delay and one Modifier ID, but no Duration.
            case "REINCARNATION":
                {
                    ReincarnationBuffConfig config = new ReincarnationBuffConfig();
                    config.buffType = BuffType.REINCARNATION;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }
                    return config;
                }
            // PUNCTURE takes nothing beyond its ID, Delay and InterruptTypes.
            case "PUNCTURE":
                {
                    PunctureBuffConfig config = new PunctureBuffConfig();
                    config.buffType = BuffType.PUNCTURE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            // BLINK reads five float timings (ForwardCast, ForwardEnd, Skill, BackwardCast and
            // BackwardEnd), a clip name for each, and BackwardAngle. None of the clip names goes
            // into prefabs.
            case "BLINK":
                {
                    BlinkBuffConfig config = new BlinkBuffConfig();
                    config.buffType = BuffType.BLINK;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.forwardCast = float.Parse(XMLBuff.Attributes["ForwardCast"].Value);
                    config.forwardEnd = float.Parse(XMLBuff.Attributes["ForwardEnd"].Value);
                    config.skill = float.Parse(XMLBuff.Attributes["Skill"].Value);
                    config.backwardCast = float.Parse(XMLBuff.Attributes["BackwardCast"].Value);
                    config.backwardEnd = float.Parse(XMLBuff.Attributes["BackwardEnd"].Value);
                    config.forwardCastClip = XMLBuff.Attributes["ForwardCastClip"].Value;
                    config.forwardEndClip = XMLBuff.Attributes["ForwardEndClip"].Value;
                    config.skillClip = XMLBuff.Attributes["SkillClip"].Value;
                    config.backwardCastClip = XMLBuff.Attributes["BackwardCastClip"].Value;
                    config.backwardEndClip = XMLBuff.Attributes["BackwardEndClip"].Value;
                    config.backwardAngle = float.Parse(XMLBuff.Attributes["BackwardAngle"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "IMPRISONMENT":
                {
                    ImprisonmentBuffConfig config = new ImprisonmentBuffConfig();
                    config.buffType = BuffType.IMPRISONMENT;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            case "STATEIMMUNITY":
                {
                    StateImmunityBuffConfig config = new StateImmunityBuffConfig();
                    config.buffType = BuffType.STATEIMMUNITY;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            // CULLINGBLADE stores Percent as read, with no scaling, and may hold a nested Spell.
            case "CULLINGBLADE":
                {
                    CullingBladeBuffConfig config = new CullingBladeBuffConfig();
                    config.buffType = BuffType.CULLINGBLADE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.percent = float.Parse(XMLBuff.Attributes["Percent"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        // The nested spell is parsed with the same ctx, so its buffs continue the
                        // skill's index sequence and its assets land in the same prefabs list. The
                        // last Spell child wins, and an INVALID one sets spell to null.
                        if (node.Name.Equals("Spell"))
                        {
                            config.spell = XMLSpellParser(node, ctx);
                        }
                    }
                    return config;
                }
            // ESSENCESHIFT stores Probability as read, while COUNTERHELIX below multiplies its
            // Probability by 100.
            case "ESSENCESHIFT":
                {
                    EssenceShiftBuffConfig config = new EssenceShiftBuffConfig();
                    config.buffType = BuffType.ESSENCESHIFT;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.probability = float.Parse(XMLBuff.Attributes["Probability"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }
                    return config;
                }
            // APHOTICSHIELD accepts both a Modifier child and a nested Spell child in any order;
            // for each kind, the last occurrence wins.
            case "APHOTICSHIELD":
                {
                    AphoticShieldBuffConfig config = new AphoticShieldBuffConfig();
                    config.buffType = BuffType.APHOTICSHIELD;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                        else if (node.Name.Equals("Spell"))
                        {
                            config.spell = XMLSpellParser(node, ctx);
                        }
                    }

                    return config;
                }
            case "COUNTERHELIX":
                {
                    CounterHelixBuffConfig config = new CounterHelixBuffConfig();
                    config.buffType = BuffType.COUNTERHELIX;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    // Probability is scaled by 100 on load, so 0.25 becomes 25 and 1 becomes 100.
                    // The cooldown attribute here is spelled CoolDown, unlike the skill's
                    // Cooldown, and attribute names must match exactly.
                    config.probability = float.Parse(XMLBuff.Attributes["Probability"].Value) * 100;
                    config.cooldown = float.Parse(XMLBuff.Attributes["CoolDown"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Spell"))
                        {
                            config.spell = XMLSpellParser(node, ctx);
                        }
                    }

                    return config;
                }
            // This FATALBONDS buff is a duration buff with one Modifier ID, separate from the
            // FATALBONDS trigger type.
            case "FATALBONDS":
                {
                    FatalBondsBuffConfig config = new FatalBondsBuffConfig();
                    config.buffType = BuffType.FATALBONDS;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLBuff.Attributes["Duration"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }

                    return config;
                }
            // NECROMASTERY reads Delay and one Modifier ID.
            case "NECROMASTERY":
                {
                    NecromasteryBuffConfig config = new NecromasteryBuffConfig();
                    config.buffType = BuffType.NECROMASTERY;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLBuff.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }
                    return config;
                }
            // CAMERASHAKE stores an integer CameraShakeID as read.
            case "CAMERASHAKE":
                {
                    CameraShakeBuffConfig config = new CameraShakeBuffConfig();
                    config.buffType = BuffType.CAMERASHAKE;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    config.cameraShakeID = int.Parse(XMLBuff.Attributes["CameraShakeID"].Value);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            // LEVEL maps LevelBuffType by name. The switch has no default branch, so any other
            // value leaves levelBuffType at the config's initial value rather than throwing.
            case "LEVEL":
                {
                    LevelBuffConfig config = new LevelBuffConfig();
                    config.buffType = BuffType.LEVEL;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.delay = float.Parse(XMLBuff.Attributes["Delay"].Value);
                    string levelBuffType = XMLBuff.Attributes["LevelBuffType"].Value;
                    switch (levelBuffType)
                    {
                        case "FLAMEBLAST":
                            config.levelBuffType = LevelBuffType.FLAMEBLAST;
                            break;
                        case "ESSENCESHIFT":
                            config.levelBuffType = LevelBuffType.ESSENCESHIFT;
                            break;
                    }
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
            // TEXT reads no Delay; besides its ID it takes only InterruptTypes.
            case "TEXT":
                {
                    TextBuffConfig config = new TextBuffConfig();
                    config.buffType = BuffType.TEXT;
                    config.buffID = XMLBuffIDParser(XMLBuff, ctx);
                    config.interruptTypes = XMLInterruptTypesParser(XMLBuff.Attributes["InterruptTypes"].Value);
                    return config;
                }
        }

        return null;
    }

    /// <summary>
    /// Packs a buff identifier from five attributes and the skill's running counter. The parts are
    /// added into one int at bit offsets 24 (association type), 20 (sub type), 16 (operator), 15
    /// (state) and 11 (priority), with ctx.index in the low bits. The parts stay separate only
    /// while sub type, operator and priority are below 16, state is 0 or 1, and index is below
    /// 2048; larger values carry into the field above.
    /// </summary>
    private int XMLBuffIDParser(XmlNode XMLBuff, SkillConfig ctx)
    {
        int buffID = 0;

        // AssociationType names a buff type independently of the element's Type. Names not listed
        // leave INVALID, because this switch has no default branch.
        string associationType = XMLBuff.Attributes["AssociationType"].Value;
        BuffType buffType = BuffType.INVALID;
        switch (associationType)
        {
            case "INVALID":
                buffType = BuffType.INVALID;
                break;
            case "AUDIO":
                buffType = BuffType.AUDIO;
                break;
            case "PARTICLE":
                buffType = BuffType.PARTICLE;
                break;
            case "ANIMATION":
                buffType = BuffType.ANIMATION;
                break;
            case "MESH":
                buffType = BuffType.MESH;
                break;
            case "THUNDERLINE":
                buffType = BuffType.THUNDERLINE;
                break;
            case "COMMON":
                buffType = BuffType.COMMON;
                break;
            case "COT":
                buffType = BuffType.COT;
                break;
            case "DAMAGE":
                buffType = BuffType.DAMAGE;
                break;
            case "DOT":
                buffType = BuffType.DOT;
                break;
            case "HEAL":
                buffType = BuffType.HEAL;
                break;
            case "HOT":
                buffType = BuffType.HOT;
                break;
            case "STUN":
                buffType = BuffType.STUN;
                break;
            case "FREEZE":
                buffType = BuffType.FREEZE;
                break;
            case "BEATOFF":
                buffType = BuffType.BEATOFF;
                break;
            case "KNOCK":
                buffType = BuffType.KNOCK;
                break;
            case "KNOCKDOWN":
                buffType = BuffType.KNOCKDOWN;
                break;
            case "SILENCE":
                buffType = BuffType.SILENCE;
                break;
            case "DISARM":
                buffType = BuffType.DISARM;
                break;
            case "ENSNARE":
                buffType = BuffType.ENSNARE;
                break;
            case "ETHEREAL":
                buffType = BuffType.ETHEREAL;
                break;
            case "INVULNERABILITY":
                buffType = BuffType.INVULNERABILITY;
                break;
            case "PHYSICALIMMUNITY":
                buffType = BuffType.PHYSICALIMMUNITY;
                break;
            case "MAGICIMMUNITY":
                buffType = BuffType.MAGICIMMUNITY;
                break;
            case "TAUNT":
                buffType = BuffType.TAUNT;
                break;
            case "BLIND":
                buffType = BuffType.BLIND;
                break;
            case "ENCHANTMENT":
                buffType = BuffType.ENCHANTMENT;
                break;
            case "SUMMON":
                buffType = BuffType.SUMMON;
                break;
            case "REINCARNATION":
                buffType = BuffType.REINCARNATION;
                break;
            case "PUNCTURE":
                buffType = BuffType.PUNCTURE;
                break;
            case "BLINK":
                buffType = BuffType.BLINK;
                break;
            case "IMPRISONMENT":
                buffType = BuffType.IMPRISONMENT;
                break;
            case "STATEIMMUNITY":
                buffType = BuffType.STATEIMMUNITY;
                break;
            case "CULLINGBLADE":
                buffType = BuffType.CULLINGBLADE;
                break;
            case "ESSENCESHIFT":
                buffType = BuffType.ESSENCESHIFT;
                break;
            case "APHOTICSHIELD":
                buffType = BuffType.APHOTICSHIELD;
                break;
            case "COUNTERHELIX":
                buffType = BuffType.COUNTERHELIX;
                break;
            case "FATALBONDS":
                buffType = BuffType.FATALBONDS;
                break;
            case "NECROMASTERY":
                buffType = BuffType.NECROMASTERY;
                break;
            case "CAMERASHAKE":
                buffType = BuffType.CAMERASHAKE;
                break;
            case "LEVEL":
                buffType = BuffType.LEVEL;
                break;
        }

        // SubType recognises PHYSICS, MAGIC, PURE, PASSIVE and OTHER; unknown names count as
        // PHYSICS.
        string subType = XMLBuff.Attributes["SubType"].Value;
        BuffSubType buffSubType = BuffSubType.PHYSICS;
        switch (subType)
        {
            case "PHYSICS":
                buffSubType = BuffSubType.PHYSICS;
                break;
            case "MAGIC":
                buffSubType = BuffSubType.MAGIC;
                break;
            case "PURE":
                buffSubType = BuffSubType.PURE;
                break;
            case "PASSIVE":
                buffSubType = BuffSubType.PASSIVE;
                break;
            case "OTHER":
                buffSubType = BuffSubType.OTHER;
                break;
            default:
                buffSubType = BuffSubType.PHYSICS;
                break;
        }

        // OperatorType recognises seven names; the attribute must exist, and an unknown value
        // falls back to IMMEDIATE.
        string operatorType = XMLBuff.Attributes["OperatorType"].Value;
        BuffOperatorType buffOperatorType = BuffOperatorType.IMMEDIATE;
        switch (operatorType)
        {
            case "REPLACE_BY_ID":
                buffOperatorType = BuffOperatorType.REPLACE_BY_ID;
                break;
            case "REPLACE_BY_SUBTYPE":
                buffOperatorType = BuffOperatorType.REPLACE_BY_SUBTYPE;
                break;
            case "REPLACE_BY_SUBTYPE_AND_PRIORITY":
                buffOperatorType = BuffOperatorType.REPLACE_BY_SUBTYPE_AND_PRIORITY;
                break;
            case "STACK":
                buffOperatorType = BuffOperatorType.STACK;
                break;
            case "STACK_BY_TIME":
                buffOperatorType = BuffOperatorType.STACK_BY_TIME;
                break;
            case "STACK_AND_FIGHT":
                buffOperatorType = BuffOperatorType.STACK_AND_FIGHT;
                break;
            case "IMMEDIATE":
                buffOperatorType = BuffOperatorType.IMMEDIATE;
                break;
            default:
                buffOperatorType = BuffOperatorType.IMMEDIATE;
                break;
        }

        // Only BUFF and DEBUFF are recognised; anything else counts as BUFF.
        string state = XMLBuff.Attributes["StateType"].Value;
        BuffStateType buffStateType = BuffStateType.BUFF;
        switch (state)
        {
            case "BUFF":
                buffStateType = BuffStateType.BUFF;
                break;
            case "DEBUFF":
                buffStateType = BuffStateType.DEBUFF;
                break;
            default:
                buffStateType = BuffStateType.BUFF;
                break;
        }

        // Priority is a signed int. A negative value shifted left adds a negative term that also
        // changes every field above it.
        int priority = int.Parse(XMLBuff.Attributes["Priority"].Value);

        // Worked example: if the three enums cast to 3, 1 and 2, the state to 1, Priority is 2 and
        // ctx.index is 4, then 3<<24 = 50331648, 1<<20 = 1048576, 2<<16 = 131072, 1<<15 = 32768,
        // 2<<11 = 4096, and adding 4 gives 51548164.
        buffID += ((int)buffType) << 24;
        buffID += ((int)buffSubType) << 20;
        buffID += ((int)buffOperatorType) << 16;
        buffID += ((int)buffStateType) << 15;
        buffID += priority << 11;
        buffID += ctx.index;
        // The counter advances once per buff whatever its type, so buffs of one skill get distinct
        // low parts until index reaches 2048.
        ctx.index += 1;

        return buffID;
    }

    /// <summary>
    /// Builds an aura; only COMMON is recognised. Unlike a buff, the aura's ID comes straight from
    /// its ID attribute, it does not touch ctx.index, and it registers no prefab. Radius is stored
    /// as read, and a Modifier child supplies one modifier ID, with the last one winning.
    /// </summary>
    private IAuraConfig XMLAuraParser(XmlNode XMLAura, SkillConfig ctx)
    {
        string type = XMLAura.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "COMMON":
                {
                    CommonAuraConfig config = new CommonAuraConfig();
                    config.auraType = AuraType.COMMON;
                    // Parsed as given, so two auras with the same ID are not told apart here.
                    config.auraID = int.Parse(XMLAura.Attributes["ID"].Value);
                    config.radius = float.Parse(XMLAura.Attributes["Radius"].Value);

                    string searchType = XMLAura.Attributes["SearchType"].Value;
                    switch (searchType)
                    {
                        case "INVALID":
                            config.searchType = SearchType.INVALID;
                            break;
                        case "SELF":
                            config.searchType = SearchType.SELF;
                            break;
                        case "ENEMY":
                            config.searchType = SearchType.ENEMY;
                            break;
                        case "TEAMMATE":
                            config.searchType = SearchType.TEAMMATE;
                            break;
                        case "ALL":
                            config.searchType = SearchType.ALL;
                            break;
                        default:
                            config.searchType = SearchType.INVALID;
                            break;
                    }

                    config.interruptTypes = XMLInterruptTypesParser(XMLAura.Attributes["InterruptTypes"].Value);

                    XmlNodeList nodes = XMLAura.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Modifier"))
                        {
                            config.modifier = int.Parse(node.Attributes["ID"].Value);
                        }
                    }

                    return config;
                }
        }

        return null;
    }

    /// <summary>
    /// Builds placement data for an effect. It takes no ctx and returns a new object on every call,
    /// never null. Reparent, SyncRotation and Offset are required, while missing VectorOffset,
    /// EulerAngles or LocalScale children leave those vectors at the config's initial values.
    /// </summary>
    private ILayoutConfig XMLLayoutParser(XmlNode XMLLayout)
    {
        LayoutConfig config = new LayoutConfig();

        // Unknown layout type names fall back to ORIGIN.
        string type = XMLLayout.Attributes["Type"].Value;
        switch (type)
        {
            case "ORIGIN":
                config.layoutType = LayoutType.ORIGIN;
                break;
            case "OVERHEAD":
                config.layoutType = LayoutType.OVERHEAD;
                break;
            case "CHEST":
                config.layoutType = LayoutType.CHEST;
                break;
            case "HEAD":
                config.layoutType = LayoutType.HEAD;
                break;
            case "WEAPON":
                config.layoutType = LayoutType.WEAPON;
                break;
            case "WEAPON_1":
                config.layoutType = LayoutType.WEAPON_1;
                break;
            case "WEAPON_2":
                config.layoutType = LayoutType.WEAPON_2;
                break;
            case "WORLD_ORIGIN":
                config.layoutType = LayoutType.WORLD_ORIGIN;
                break;
            case "DAMAGE":
                config.layoutType = LayoutType.DAMAGE;
                break;
            case "SHIFTING":
                config.layoutType = LayoutType.SHIFTING;
                break;
            default:
                config.layoutType = LayoutType.ORIGIN;
                break;
        }

        config.reparent = bool.Parse(XMLLayout.Attributes["Reparent"].Value);
        config.syncRotation = bool.Parse(XMLLayout.Attributes["SyncRotation"].Value);
        // Offset is a single float, separate from the three-component VectorOffset child; both are
        // kept.
        config.offset = float.Parse(XMLLayout.Attributes["Offset"].Value);

        XmlNodeList childNodes = XMLLayout.ChildNodes;
        // Each recognised child sets all three components from X, Y and Z, which must all be
        // present, and a repeated child overwrites the earlier one. Missiles also read their Shot
        // and Strike elements through this parser, so those need the same attributes.
        foreach (XmlNode childNode in childNodes)
        {
            if (childNode.Name.Equals("VectorOffset"))
            {
                config.vectorOffset.x = float.Parse(childNode.Attributes["X"].Value);
                config.vectorOffset.y = float.Parse(childNode.Attributes["Y"].Value);
                config.vectorOffset.z = float.Parse(childNode.Attributes["Z"].Value);
            }
            else if (childNode.Name.Equals("EulerAngles"))
            {
                config.eulerAngles.x = float.Parse(childNode.Attributes["X"].Value);
                config.eulerAngles.y = float.Parse(childNode.Attributes["Y"].Value);
                config.eulerAngles.z = float.Parse(childNode.Attributes["Z"].Value);
            }
            else if (childNode.Name.Equals("LocalScale"))
            {
                config.localScale.x = float.Parse(childNode.Attributes["X"].Value);
                config.localScale.y = float.Parse(childNode.Attributes["Y"].Value);
                config.localScale.z = float.Parse(childNode.Attributes["Z"].Value);
            }
        }

        return config;
    }

    /// <summary>
    /// Builds one missile. All three types read Delay and Speed and accept Projectile, Shape and
    /// Spell children. MISSILE also reads Duration, PenetrateCount, Angle and a single Layout
    /// child. TRACEMISSILE and BEZIERMISSILE put their Shot child in layoutA and their Strike child
    /// in layoutB, and BEZIERMISSILE adds Height, Knot, Scale and Sampling.
    /// </summary>
    private IMissileConfig XMLMissileParser(XmlNode XMLMissile, SkillConfig ctx)
    {
        string type = XMLMissile.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "MISSILE":
                {
                    MissileConfig config = new MissileConfig();
                    config.missileType = MissileType.MISSILE;
                    config.delay = float.Parse(XMLMissile.Attributes["Delay"].Value);
                    config.duration = float.Parse(XMLMissile.Attributes["Duration"].Value);
                    config.speed = float.Parse(XMLMissile.Attributes["Speed"].Value);
                    // PenetrateCount is an integer; MISSILE is the only type that reads it,
                    // together with Duration and Angle.
                    config.penetrateCount = int.Parse(XMLMissile.Attributes["PenetrateCount"].Value);
                    config.angle = float.Parse(XMLMissile.Attributes["Angle"].Value);

                    List<IProjectileConfig> projectiles = new List<IProjectileConfig>();
                    XmlNodeList nodes = XMLMissile.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Projectile"))
                        {
                            var projectile = XMLProjectileParser(node, ctx);
                            if (projectile != null)
                            {
                                projectiles.Add(projectile);
                            }
                        }
                        else if (node.Name.Equals("Layout"))
                        {
                            // With several Layout children the last one wins; the same holds for
                            // Shape and Spell.
                            config.layout = XMLLayoutParser(node);
                        }
                        else if (node.Name.Equals("Shape"))
                        {
                            config.shape = XMLShapeParser(node);
                        }
                        else if (node.Name.Equals("Spell"))
                        {
                            // A missile's nested Spell shares ctx, so the buffs it contains are
                            // numbered after those already parsed for this skill.
                            config.spell = XMLSpellParser(node, ctx);
                        }
                    }
                    config.projectiles = projectiles.ToArray();

                    // Registers the fixed name Dummy; RegisterPrefabs keeps it to one entry
                    // however many missiles the skill has.
                    RegisterPrefabs(ctx.prefabs, "Dummy");
                    return config;
                }
            case "TRACEMISSILE":
                {
                    TraceMissileConfig config = new TraceMissileConfig();
                    config.missileType = MissileType.TRACEMISSILE;
                    config.delay = float.Parse(XMLMissile.Attributes["Delay"].Value);
                    config.speed = float.Parse(XMLMissile.Attributes["Speed"].Value);

                    List<IProjectileConfig> projectiles = new List<IProjectileConfig>();
                    XmlNodeList nodes = XMLMissile.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Projectile"))
                        {
                            var projectile = XMLProjectileParser(node, ctx);
                            if (projectile != null)
                            {
                                projectiles.Add(projectile);
                            }
                        }
                        else if (node.Name.Equals("Shot"))
                        {
                            // The Shot child goes through the layout parser, so it must carry
                            // Type, Reparent, SyncRotation and Offset like any Layout.
                            config.layoutA = XMLLayoutParser(node);
                        }
                        else if (node.Name.Equals("Strike"))
                        {
                            config.layoutB = XMLLayoutParser(node);
                        }
                        else if (node.Name.Equals("Shape"))
                        {
                            config.shape = XMLShapeParser(node);
                        }
                        else if (node.Name.Equals("Spell"))
                        {
                            config.spell = XMLSpellParser(node, ctx);
                        }
                    }
                    config.projectiles = projectiles.ToArray();

                    RegisterPrefabs(ctx.prefabs, "Dummy");
                    return config;
                }
            case "BEZIERMISSILE":
                {
                    BezierMissileConfig config = new BezierMissileConfig();
                    config.missileType = MissileType.BEZIERMISSILE;
                    config.delay = float.Parse(XMLMissile.Attributes["Delay"].Value);
                    config.height = float.Parse(XMLMissile.Attributes["Height"].Value);
                    config.knot = float.Parse(XMLMissile.Attributes["Knot"].Value);
                    config.scale = float.Parse(XMLMissile.Attributes["Scale"].Value);
                    config.sampling = float.Parse(XMLMissile.Attributes["Sampling"].Value);
                    config.speed = float.Parse(XMLMissile.Attributes["Speed"].Value);

                    List<IProjectileConfig> projectiles = new List<IProjectileConfig>();
                    XmlNodeList nodes = XMLMissile.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Projectile"))
                        {
                            var projectile = XMLProjectileParser(node, ctx);
                            if (projectile != null)
                            {
                                projectiles.Add(projectile);
                            }
                        }
                        else if (node.Name.Equals("Shot"))
                        {
                            config.layoutA = XMLLayoutParser(node);
                        }
                        else if (node.Name.Equals("Strike"))
                        {
                            config.layoutB = XMLLayoutParser(node);
                        }
                        else if (node.Name.Equals("Shape"))
                        {
                            config.shape = XMLShapeParser(node);
                        }
                        else if (node.Name.Equals("Spell"))
                        {
                            config.spell = XMLSpellParser(node, ctx);
                        }
                    }
                    config.projectiles = projectiles.ToArray();

                    RegisterPrefabs(ctx.prefabs, "Dummy");
                    return config;
                }
        }

        return null;
    }

    /// <summary>
    /// Builds the visual part of a missile. Every type reads BuffName and registers it as a prefab,
    /// and AUDIO and ANIMATION also keep a ClipName, which is not registered. INVALID and unknown
    /// types return null and are left out of the missile's projectile array.
    /// </summary>
    private IProjectileConfig XMLProjectileParser(XmlNode XMLProjectile, SkillConfig ctx)
    {
        string type = XMLProjectile.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "AUDIO":
                {
                    AudioProjectileConfig config = new AudioProjectileConfig();
                    config.projectileType = ProjectileType.AUDIO;
                    config.buffname = XMLProjectile.Attributes["BuffName"].Value;
                    config.clipname = XMLProjectile.Attributes["ClipName"].Value;
                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "PARTICLE":
                {
                    ParticleProjectileConfig config = new ParticleProjectileConfig();
                    config.projectileType = ProjectileType.PARTICLE;
                    config.buffname = XMLProjectile.Attributes["BuffName"].Value;
                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "ANIMATION":
                {
                    AnimationProjectileConfig config = new AnimationProjectileConfig();
                    config.projectileType = ProjectileType.ANIMATION;
                    config.buffname = XMLProjectile.Attributes["BuffName"].Value;
                    config.clipname = XMLProjectile.Attributes["ClipName"].Value;
					RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "MESH":
                {
                    MeshProjectileConfig config = new MeshProjectileConfig();
                    config.projectileType = ProjectileType.MESH;
                    config.buffname = XMLProjectile.Attributes["BuffName"].Value;
                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "TRAIL":
                {
                    TrailProjectileConfig config = new TrailProjectileConfig();
                    config.projectileType = ProjectileType.TRAIL;
                    config.buffname = XMLProjectile.Attributes["BuffName"].Value;
                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "SMOKETRAIL":
                {
                    SmokeTrailProjectileConfig config = new SmokeTrailProjectileConfig();
                    config.projectileType = ProjectileType.SMOKETRAIL;
                    config.buffname = XMLProjectile.Attributes["BuffName"].Value;
                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "SMOKEPLUME":
                {
                    SmokePlumeProjectileConfig config = new SmokePlumeProjectileConfig();
                    config.projectileType = ProjectileType.SMOKEPLUME;
                    config.buffname = XMLProjectile.Attributes["BuffName"].Value;
                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
            case "SMOOTHTRAIL":
                {
                    SmoothTrailProjectileConfig config = new SmoothTrailProjectileConfig();
                    config.projectileType = ProjectileType.SMOOTHTRAIL;
                    config.buffname = XMLProjectile.Attributes["BuffName"].Value;
                    RegisterPrefabs(ctx.prefabs, config.buffname);
                    return config;
                }
        }

        return null;
    }

    /// <summary>
    /// Builds the collision shape of a missile. CIRCLE reads Radius, POLYGON reads Vertex children,
    /// and INVALID or any type not handled returns null.
    /// </summary>
    private IShapeConfig XMLShapeParser(XmlNode XMLShape)
    {
        string type = XMLShape.Attributes["Type"].Value;
        switch (type)
        {
            case "INVALID":
                return null;
            case "CIRCLE":
                {
                    CircleConfig config = new CircleConfig();
                    config.shapeType = ShapeType.CIRCLE;
                    config.radius = float.Parse(XMLShape.Attributes["Radius"].Value);
                    return config;
                }
            case "RECTANGLE":
                {

                }
                break;
            case "POLYGON":
                {
                    PolygonConfig config = new PolygonConfig();
                    config.shapeType = ShapeType.POLYGON;

                    // Vertices keep document order, and elements not named Vertex are skipped; a
                    // polygon with no Vertex children gets an empty array.
                    List<Vector3> vertexes = new List<Vector3>();
                    XmlNodeList nodes = XMLShape.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        if (node.Name.Equals("Vertex"))
                        {
                            // Each Vertex needs X, Y and Z; the vertex starts at Vector3.zero and
                            // all three components are then overwritten.
                            Vector3 vertex = Vector3.zero;
                            vertex.x = float.Parse(node.Attributes["X"].Value);
                            vertex.y = float.Parse(node.Attributes["Y"].Value);
                            vertex.z = float.Parse(node.Attributes["Z"].Value);
                            vertexes.Add(vertex);
                        }
                    }
                    config.vertexes = vertexes.ToArray();

                    return config;
                }
        }

        return null;
    }

    /// <summary>
    /// Turns a list of names separated by '|' into a bit mask. Each recognised name ORs in its own
    /// bit, so repeats and order do not matter: MOVE|STUN gives 2|4 = 6, and STUN|MOVE|STUN also
    /// gives 6. INVALID and unknown names add nothing.
    /// </summary>
    private int XMLInterruptTypesParser(string XMLInterruptTypes)
    {
        // Null and empty input both give 0 here; a missing InterruptTypes attribute fails earlier,
        // at .Value in the caller.
        if (string.IsNullOrEmpty(XMLInterruptTypes))
        {
            return 0;
        }
        int value = 0;
        // Split keeps empty pieces and does not trim them. MOVE||STUN still gives 6, but MOVE |
        // STUN gives 0, because MOVE followed by a space and STUN preceded by a space match no
        // case.
        string[] types = XMLInterruptTypes.Split('|');
        // Split always returns at least one element, so input with no '|' is handled as a single
        // name.
        for (int i = 0, size = types.Length; i < size; ++i)
        {
            string type = types[i];
            switch (type)
            {
                case "INVALID":
                    break;
                case "TARGETDEAD":
                    value |= 1;
                    break;
                case "MOVE":
                    value |= 2;
                    break;
                case "STUN":
                    value |= 4;
                    break;
                case "FREEZE":
                    value |= 8;
                    break;
                case "BEATOFF":
                    value |= 16;
                    break;
                case "SILENCE":
                    value |= 128;
                    break;
                case "TAUNT":
                    value |= 256;
                    break;
            }
        }
        return value;
    }
}
