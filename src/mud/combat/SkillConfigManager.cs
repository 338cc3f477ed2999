/*
 * Keeps one process-wide table of skill configurations keyed by integer id. The static constructor
 * creates the table, and Add fills it. Lookups of a missing key return null instead of throwing.
 * GetSkill builds a Skill through the stored configuration.
 */
using System.Collections.Generic;

namespace mud.combat
{
    public static class SkillConfigManager
    {
        private static Dictionary<int, SkillConfig> skills;

        static SkillConfigManager()
        {
            skills = new Dictionary<int, SkillConfig>();
        }

        public static bool ContainsKey(int key)
        {
            return skills.ContainsKey(key);
        }

        public static SkillConfig GetSkillConfig(int key)
        {
            if (skills.ContainsKey(key))
            {
                return skills[key];
            }
            return null;
        }

        public static Skill GetSkill(int key)
        {
            if (skills.ContainsKey(key))
            {
                return skills[key].GetSkill();
            }
            return null;
        }

        /// <summary>
        /// A key already present keeps its first configuration, and the new one is dropped without
        /// notice.
        /// </summary>
        public static void Add(int key, SkillConfig config)
        {
            if (!skills.ContainsKey(key))
            {
                skills.Add(key, config);
            }
        }

        public static void Remove(int key)
        {
            if (skills.ContainsKey(key))
            {
                skills.Remove(key);
            }
        }
    }
}
