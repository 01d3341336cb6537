/*
 * Keeps skills keyed by their id and starts one on request. AddSkill binds a skill to this machine
 * and registers it. UseSkill records the chosen skill as current and then awaits its OnEnter with
 * the given arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ET
{
    public class GSkillMachine
    {
        public Dictionary<long, GBaseSkill> dicSkill;
        public GBaseSkill currentSkill;

        public GSkillMachine()
        {
            this.dicSkill = new Dictionary<long, GBaseSkill>();
            this.currentSkill = null;
        }

        public void AddSkill(GBaseSkill skill)
        {
            // A duplicate id throws, and the rejected skill's machine field is left unchanged.
            if (!this.dicSkill.ContainsKey(skill.lSkillId))
            {
                skill.machine = this;
                this.dicSkill.Add(skill.lSkillId, skill);
            }
            else
            {
                throw new Exception(string.Format("已经包含此技能:{0}", skill.lSkillId));
            }
        }

        public async ETTask UseSkill(long skillId, params System.Object[] args)
        {
            // An unknown id returns at once and leaves currentSkill as it was.
            if (!this.dicSkill.ContainsKey(skillId))
            {
                return;
            }
            this.currentSkill = this.dicSkill[skillId];

            await this.currentSkill.OnEnter(args);
        }
    }
}
