/*
 * Holds a character's configured stats, plus three progress values (level, unlock and in-team)
 * that are kept in a protobuf file. The Level, Unlock and InTeam setters write the file
 * immediately. SetUnlock and SetInTeam change only the field and write nothing. ReadFromProtobuf
 * loads the four persisted values back, and Clone copies every field into a new object.
 */
using Google.Protobuf;
using TormeVanGame;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ZendaRa {
    [Serializable]
    public class CharacterData : ZendaRaObject {
        public string Id;
        public string name;
        public string describe;
        public int count;
        public float bornGap;
        public CharacterType selfType;
        public AttackTargetType targetType;
        [Header("攻击目标类型(显示用): ")]
        public string attackTargetType;

        //飞机属性
        public float attack;
        public float defence;
        public float hp;
        public float speed_forward;
        public float speed_back;
        public float warningDistance;
        public float speed_warning;
        public string warningAnim;
        public float attackDistance_1;
        public float attackDistance_2;
        public string resourceFileName;
        public string growUpId;

        public string attackId_1;
        public string attackAnim_1;
        public string attackId_2;
        public string attackAnim_2;
        public float CDTime;
        public string AIBehaviorId;
        public DeathType deathType;
        public int Mass;
        public ParticleType DeathAction;
        public string deathTone;

        public List<CharacterGrowData> growList;

        /// <summary>
        /// These three are the only values written to and read from the protobuf file; every other
        /// field is not saved there.
        /// </summary>
        [SerializeField]
        int level;
        [SerializeField]
        bool unlock;
        [SerializeField]
        bool inTeam;

        public bool isMianViewDisplay;
        public int MainViewSortId;

        /// <summary>
        /// Each assignment rewrites the whole file synchronously, so setting Level, Unlock and
        /// InTeam in a row writes it three times.
        /// </summary>
        public int Level {
            get {
                return level;
            }
            set {
                level = value;
                WriteToProtobuf();
            }
        }

        public bool Unlock {
            get {
                return unlock;
            }
            set {
                unlock = value;
                WriteToProtobuf();
            }
        }

        public bool InTeam {
            get {
                return inTeam;
            }
            set {
                inTeam = value;
                WriteToProtobuf();
            }
        }

        /// <summary>
        /// Changes memory only; the file keeps its old value until a property setter or
        /// WriteToProtobuf runs.
        /// </summary>
        public void SetUnlock(bool unlock) {
            this.unlock = unlock;
        }

        public void SetInTeam(bool inTeam) {
            this.inTeam = inTeam;
        }

        /// <summary>
        /// Id and name get a "(Clone)" suffix. Fields are assigned directly, so cloning never
        /// writes the file. growList is shared by reference, so editing the clone's list also
        /// changes the source's list.
        /// </summary>
        public CharacterData Clone() {
            CharacterData clone = new CharacterData {
                Id = this.Id + "(Clone)",
                AIBehaviorId = AIBehaviorId,
                attack = attack,
                attackAnim_1 = attackAnim_1,
                attackAnim_2 = attackAnim_2,
                attackDistance_1 = attackDistance_1,
                attackDistance_2 = attackDistance_2,
                attackId_1 = attackId_1,
                attackId_2 = attackId_2,
                attackTargetType = attackTargetType,
                targetType = targetType,
                bornGap = bornGap,
                count = count,
                deathType = deathType,
                DeathAction = DeathAction,
                deathTone = deathTone,
                defence = defence,
                describe = describe,
                diamondNeed = diamondNeed,
                goldNeed = goldNeed,
                growList = growList,
                growUpId = growUpId,
                hp = hp,
                isMianViewDisplay = isMianViewDisplay,
                level = level,
                MainViewSortId = MainViewSortId,
                Mass = Mass,
                CDTime = CDTime,
            };
            clone.name = this.name + "(Clone)";
            clone.objectType = this.objectType;
            clone.privateAds = this.privateAds;
            clone.resourceFileName = this.resourceFileName;
            clone.selfType = this.selfType;
            clone.speed_back = this.speed_back;
            clone.speed_forward = this.speed_forward;
            clone.speed_warning = this.speed_warning;
            clone.targetType = this.targetType;
            clone.unlock = this.unlock;
            clone.warningAnim = this.warningAnim;
            clone.warningDistance = this.warningDistance;
            clone.inTeam = inTeam;
            return clone;
        }

        /// <summary>
        /// For Id "1001" this passes "CharacterData_1001"; a clone passes
        /// "CharacterData_1001(Clone)".
        /// </summary>
        public override void Init() {
            Initialize(this.GetType().Name + "_" + Id);
        }

        /// <summary>
        /// Assigns fields rather than properties, so loading does not trigger a write back;
        /// File.ReadAllBytes throws if the file does not exist yet.
        /// </summary>
        public override void ReadFromProtobuf() {
            byte[] data = File.ReadAllBytes(protobufFilePath);
            CharacterDataProtobuf character = CharacterDataProtobuf.Parser.ParseFrom(data);
            this.Id = character.Id;
            this.level = character.Level;
            this.unlock = character.Unlock;
            this.inTeam = character.InTeam;
        }

        //当上面的方法被调用时，要同时调用以下方法
        public override void WriteToProtobuf() {
            CharacterDataProtobuf character = new CharacterDataProtobuf();
            character.Id = Id;
            character.Level = this.level;
            character.Unlock = this.unlock;
            character.InTeam = this.inTeam;
            byte[] data;
            using (MemoryStream ms = new MemoryStream()) {
                character.WriteTo(ms);
                data = ms.ToArray();
            }
            File.WriteAllBytes(protobufFilePath, data);
        }

    }
}
