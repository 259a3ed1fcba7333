using System;
using System.Collections.Generic;
using System.Linq;
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    /// <summary>
    /// Checks named requirements against named stats and reports progress from 0 to 1.
    /// </summary>
    public class RequirementSystem
    {
        private static readonly Check[] checkRule = setUpCheckRule();

        private static Check[] setUpCheckRule()
        {
            // Indexed by the integer value of RuleType, so PRESENT, ATLEAST and RANGE must each
            // cast to 0, 1 or 2.
            Check[] result = new Check[3];
            result[((int)RuleType.PRESENT)] = new Check(checkPresent);
            result[((int)RuleType.ATLEAST)] = new Check(checkAtLeast);
            result[((int)RuleType.RANGE)] = new Check(checkRange);
            return result;
        }

        public static bool checkPresent(IRequirement req, IStat stat, out float progression)
        {
            progression = stat == null ? 0 : 1;            
            return stat != null;
        }

        public static bool checkAtLeast(IRequirement req, IStat stat, out float progression)
        {
            bool result = false;
            // A MinValue of 0 or below only needs the stat to reach it. Progression then stays at
            // 1 from checkPresent.
            if (checkPresent(req, stat, out progression) && req.MinValue > 0)
            {
                float value = stat.Value;
                float reqValue = req.MinValue;
                // A value of 3 against a minimum of 4 gives 0.75. Values above the minimum are
                // capped at 1, and negative values stay negative.
                progression = value / reqValue;
                progression = Math.Min(progression, 1);
                result = (value >= reqValue);
            }
            else result = (stat != null && stat.Value >= req.MinValue);
            return result;
        }

        public static bool checkRange(IRequirement req, IStat stat, out float progression)
        {
            // The range is inclusive at both ends. Progression is only 0 or 1 and does not reflect
            // how far the value is from the range.
            return checkPresent(req, stat, out progression) && (stat.Value >= req.MinValue) && !(stat.Value > req.MaxValue);
        }

        public static bool check(IEntity req, IEntity stats, out ICollection<IRequirement> result)
        {
            float junk;
            return check(req, stats, out result, out junk);
        }

        /// <summary>
        /// Progress is the mean over all requirements; a missing stat fails and counts as 0.
        /// </summary>
        public static bool check(IEntity req, IEntity stats, out ICollection<IRequirement> result, out float progress)
        {
            
            // inicializa a variavel de progreso em 0
            progress = 0;

            // cria a saida
            result = new List<IRequirement>();
                        
            // caso o requerimento seja null, e valida
            if (req == null)
            {
                return true;
            }

            //Percore cada requerimento em busca de status
            var childrens = req.Childs;
            int totalStats = 0;
            float progression = 0;
            foreach (IEntity child in childrens)
            {
                // valida se o item é um requerimento
                if (child.Contains<IRequirement>())
                {
                    
                    // pega o requerimento
                    IRequirement requirement = child.Get<IRequirement>();
                                        
                    // verica se ha status
                    if (stats != null)
                    {
                        //Procura o alvo do status que esta no requerimento
                        IEntity targetStat = stats.FindChild(requirement.Stat);

                        // caso tenha status
                        if (targetStat != null)
                        {
                            float tmpProgression;
                            // pega o valor do status
                            IStat statValue = targetStat.Get<IStat>();

                            //Verifica se a requerimento foi satisfeito
                            // caso não seja
                            if (!check(requirement, statValue, out tmpProgression))
                            {
                                // adiciona o requerimento que não foi cumprido a saida
                                result.Add(requirement);
                            }

                            //Recalculo da progressão
                            progression += tmpProgression;

                        }
                        else
                        {
                            // adiciona o requerimento que não foi encontrado o resultado
                            result.Add(requirement);
                        }
                    }
                    else
                    {
                        // adiciona o requerimento que não foi encontrado o resultado
                        result.Add(requirement);
                    }

                    //Logica de media 
                    totalStats ++;
                }
            }

            progress = totalStats > 0 ? progression / totalStats : 0;
            // se existir algum na lista de retorno não há stats suficiente para fazer a operação
            return result.Count <= 0;
        }

        public static bool check(IRequirement req, IStat stat)
        {
            float junk;
            return check(req, stat, out junk);
        }

        /// <summary>
        /// A Rule value outside 0..2 throws IndexOutOfRangeException.
        /// </summary>
        public static bool check(IRequirement req, IStat stat, out float progression)
        {
            //Invoca a validação correta
            return checkRule[(int)req.Rule](req, stat, out progression);
        }
        
        /// <summary>
        /// A plain Add means an ATLEAST requirement. The 0 passed for max is ignored by that rule.
        /// </summary>
        public static void Add(IEntity entity, out IRequirement req, string stat, int min)
        {
            Add(entity, out req, stat, RuleType.ATLEAST, min, 0);            
        }

        public static void AddPresent(IEntity entity, out IRequirement req, string stat)
        {
            Add(entity, out req, stat, RuleType.PRESENT, 0, 0);            
        }

        public static void AddRange(IEntity entity, out IRequirement req, string stat, int min, int max)
        {
            Add(entity, out req, stat, RuleType.RANGE, min, max);
        }

        public static void Add(IEntity entity, out IRequirement req, string stat, RuleType rule, int min, int max)
        {
            IEntity child = Talvovik.EntitySystem.EntitySystem.CreateEntity(stat);
            // Unlike the Stat and Consumable helpers, a null entity throws here.
            entity.Atach(child);
            req = child.Add<IRequirement>(new BaseRequirement(stat, rule, min, max));
        }

        private delegate bool Check(IRequirement req, IStat stat, out float progression);
    }
}
