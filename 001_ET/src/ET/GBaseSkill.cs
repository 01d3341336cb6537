namespace ET
{
    /// <summary>
    /// Skill with an asynchronous enter step, kept by a GSkillMachine under its id.
    /// </summary>
    public abstract class GBaseSkill
    {
        public long lSkillId;
        public GSkillMachine machine;

        public abstract ETTask OnEnter(params System.Object[] args);

        public GBaseSkill(long lSkillId)
        {
            this.lSkillId = lSkillId;
        }
    }
}
