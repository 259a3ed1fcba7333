/*
 * Bridges power-up entities in the entity system and the runtime PowerUp class, and maintains the
 * selected power-up slots. Conversion reads a power-up entity's IPowerUp component and turns each
 * child entity into one IMod by its effect component. The slot methods read the name array under
 * Stats/PowerUpsUsed, where an empty string is a free slot, and adding and the free-slot check
 * look only at the first AvailableSlots entries.
 */
using System;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;
using BrareRix.Classes;
using BrareRix.Components;
using PowerUp = BrareRix.Classes.PowerUp;


namespace BrareRix.Systems
{
    public class PowerUpLogic
    {
        public PowerUpLogic()
        {
        }

        public static PowerUp GetPower(string id)
        {
            
            return null;
        }

        // GetPowerUpEntity
        public static PowerUp ConvertPowerUpFromEntityToClass(string powerUpID)
        {
            IEntity powerUp = EntitySystem.FindEntity("PowerUps").FindChild(powerUpID);

            return ConvertPowerUpFromEntityToClass(powerUp);
           
        }

        public static PowerUp ConvertPowerUpFromEntityToClass(IEntity entity)
        {
            // PowerUp here is the runtime class picked by the using alias, not the component of
            // the same name.
            PowerUp pUp = new PowerUp();
            pUp.name = entity.Get<IPowerUp>().Name;
            pUp.icon = entity.Get<IPowerUp>().Icon;
            pUp.cooldown = (float)entity.Get<IPowerUp>().Cooldown;
            pUp.duration = (float)entity.Get<IPowerUp>().Duration;
            pUp.actionTrigger = (PowerUp.ACTION_TRIGGER)entity.Get<IPowerUp>().Start;
            pUp.modList = new System.Collections.Generic.List<IMod>();
            pUp.elementName = entity.Get<IPowerUp>().Element;
            // Mods are added one per child in child order, so a child with no recognised effect
            // still adds a HeroHpMod of 0.
            foreach (IEntity onePower in entity.Childs)
            {
                pUp.modList.Add(ConvertStatIDToCharacteristic(onePower));
            }
            return pUp;
        }

        public static void AddPowerUpToSelected(IEntity powerUpEntity)
        {
            // The array must be at least as long as the AvailableSlots value, since the loop
            // indexes up to it.
            string[] selectedPowerUps = EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps;
            int visiblePowerUps = EntitySystem.FindEntity("Stats").FindChild("AvailableSlots").Get<IStat>().Value;
            // Only the first free visible slot is filled. If none is free, the array is written
            // back unchanged. A name already present is not checked for, so it can take a second
            // slot.
            for (int i = 0; i < visiblePowerUps; i++)
            {
                if (selectedPowerUps[i] == string.Empty)
                {
                    selectedPowerUps[i] = powerUpEntity.Name;
                    break;
                }
            }
            EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps = selectedPowerUps;
        }

        /// <summary>
        /// Only the first matching slot is removed, and later names move one place left. For
        /// example, removing Shield from [Fireball, Shield, Heal, Slow, empty, empty] gives
        /// [Fireball, Heal, Slow, empty, empty, empty].
        /// </summary>
        public static void RemovePowerUpFromSelected(IEntity powerUpEntity)
        {
            string[] selectedPowerUps = EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps;

            int i;

            // If no name matches, i ends at Length and nothing is shifted or cleared.
            for (i = 0; i < selectedPowerUps.Length; i++)
            {
                if (selectedPowerUps[i] == powerUpEntity.Name)
                {
                    selectedPowerUps[i] = string.Empty;
                    break;
                }
            }

            //Swap elements to leave an empty position at the end
            for (int j = i + 1; j < selectedPowerUps.Length; j++)
            {
                selectedPowerUps[j-1] = selectedPowerUps[j];
            }
            if (i < selectedPowerUps.Length)
                selectedPowerUps[selectedPowerUps.Length-1] = string.Empty;

            EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps = selectedPowerUps;
        }

        /// <summary>
        /// Returns false when AvailableSlots is zero or less, since the loop then never runs.
        /// </summary>
        public static bool isAnySlotFree()
        {
            bool ret = false;
            string[] selectedPowerUps = EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps;
            int visiblePowerUps = EntitySystem.FindEntity("Stats").FindChild("AvailableSlots").Get<IStat>().Value;
            for (int i = 0; i < visiblePowerUps; i++)
            {
                if (selectedPowerUps[i] == string.Empty)
                {
                    ret = true;
                    break;
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }

        public static int GetSelectedPowerUpNumber()
        {
            int cantidadSeleccionados = 0;            
            
            // Counts non-empty entries across the whole array, not just the visible slots; a null
            // entry counts too, as it is not equal to string.Empty.
            foreach (string pUp in EntitySystem.FindEntity("Stats").FindChild("PowerUpsUsed").Get<ISelectedPowerUps>().PowerUps)
            {
                if (pUp != string.Empty)
                {
                    cantidadSeleccionados ++;
                }
            }
            return cantidadSeleccionados;
        }

        public static IMod ConvertStatIDToCharacteristic(IEntity entity)
        {
            // An entity with both effect components yields only the factor mod, because
            // EffectFactor is checked first. Stat ids must match exactly, including case.
            if (entity.Contains<IEffectFactor>())
            {
                IEffectFactor efect = entity.Get<IEffectFactor>();

                if (efect.StatId == "HeroDamage")
                {
                    return new HeroDamageMod((float)efect.Factor);
                }
                else if (efect.StatId == "HeroActionRadius")
                {
                    return new HeroActionRadiusMod((float)efect.Factor);
                }
                else if (efect.StatId == "EnemySpeed")
                {
                    return new EnemySpeedMod((float)efect.Factor);
                }
                else if (efect.StatId == "EnemyDamage")
                {
                    return new EnemyDamageMod((float)efect.Factor);
                }
            }
            else if (entity.Contains<IEffectInc>())
            {
                IEffectInc efect = entity.Get<IEffectInc>();

                if (efect.StatId == "HeroHp")
                {
                    return new HeroHpMod(efect.Inc);
                }
            }
            // Any unmatched stat id, or an entity with neither effect, falls back to a HeroHpMod
            // of 0, which changes health by 0 and has an empty Unapply.
            return new HeroHpMod(0);
        }
    }
}
