/*
 * Skill base that also holds a typed owner, passed in alongside the skill id.
 */
using UnityEngine;

namespace ET
{
    public abstract class GSkillTemplate<T> : GBaseSkill
    {
        public T owner;

        public GSkillTemplate(long lid, T entity):base(lid)
        {
            this.owner = entity;
        }
    }
}
