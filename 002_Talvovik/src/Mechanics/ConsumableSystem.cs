using System;
using System.Collections.Generic;
using System.Linq;
using Talvovik.EntitySystem;

namespace Talvovik.Mechanics
{
    /// <summary>
    /// Pays costs out of a set of named stat entities.
    /// </summary>
    public class ConsumableSystem
    {
        /// <summary>
        /// Costs are paid one at a time as they are checked. A failure after some payments leaves
        /// those earlier deductions in place, and the false return only lists the unpaid ones. A
        /// null consumer counts as free.
        /// </summary>
        public static bool Do(IEntity consumer, IEntity stats, out ICollection<IConsumable> result)
        {
            // cria a saida
            result = new List<IConsumable>();
            
            // caso o custo seja null, e valida
            if (consumer == null)
            {
                return true;
            }
            
            // percore cada requerimento em busca de status
            foreach (IEntity child in consumer.Childs)
            {
                // valida se o item é um requerimento
                if (child.Contains<IConsumable>())
                {

                    // pega o status do requerimento
                    IConsumable consumable = child.Get<IConsumable>();
                    
                    // verica se ha status
                    if (stats != null)
                    {
                        //Procura o alvo do status que esta no requerimento
                        IEntity targetStat = stats.FindChild(consumable.Stat);

                        // caso tenha status
                        if (targetStat != null)
                        {

                            // pega o valor do status
                            IStat statValue = targetStat.Get<IStat>();
                            

                            // verifica se o requerimento foi satisfeito

                            // caso seja aplica o log
                            if (RequirementSystem.check(consumable.AsRequirement(), statValue))
                            {
                                // With a stat of 10 and a cost of 4, the stat becomes 6. The
                                // change fires property events that achievement listeners may
                                // react to.
                                statValue.Value -= consumable.MinValue;
                            }
                            else
                            {

                                // caso não seja adiciona o custos que não foram cumpridos
                                result.Add(consumable);

                            }

                        }
                        else
                        {
                            // adiciona o custo que não foi encontrado o resultado
                            result.Add(consumable);
                        }
                    } 
                    else
                    {
                        // adiciona o custo que não foi encontrado o resultado
                        result.Add(consumable);
                    }
                }
            }

            //se existir algum na lista de retorno não há stats suficiente para fazer a operação
            return result.Count <= 0;
        }

        /// <summary>
        /// Creates a cost child named after the stat. It is also registered globally, replacing any
        /// global entity of that name.
        /// </summary>
        public static void Add(IEntity entity, out IConsumable consumer, string stat, int value)
        {
            IEntity child = Talvovik.EntitySystem.EntitySystem.CreateEntity(stat);
            if (entity != null)
            {
                entity.Atach(child);
            }
            consumer = child.Add<IConsumable>(new BaseConsumable(stat, RuleType.ATLEAST, value, 0));
        }
    }
}
