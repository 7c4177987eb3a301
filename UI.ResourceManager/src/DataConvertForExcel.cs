/*
 * Turns imported spreadsheet rows into quantity entities: rations, materials, equipment and single
 * fees. ConvertData reads each row's type cell and passes the row to the matching converter. Each
 * converter first checks that the row's table has every column in its pipe-separated list. If one
 * is missing, it shows a popup and returns null, and the row is skipped. Ration rows also go
 * through GetRationInfo, which pulls the bare code, the labor/material/machine rates and any
 * connected code with its step out of the code text. The ration is then looked up in the library
 * through the user control. When the library ration has a step record, the connected ration's
 * computed items are merged in, scaled by the step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Base.BaseSetting;
using Model.ResourceModel;
using Model.ProjectModel;
using System.Windows.Forms;

namespace UI.ResourceManager
{
    public class DataConvertForExcel
    {
        /// <summary>
        /// Check splits these on '|' and requires every name as a column of the row's table. The
        /// "项目划分" column is read by the converters but is not listed, so when it is absent the
        /// value is just "".
        /// </summary>
        public static string RationColumnName = "类型|编号|名称|单位|数量";
        public static string MaterialColumnName = "类型|供给方|编号|名称|规格|单位|数量|单价|费率(%)|单重(kg)|运输类型";
        public static string EquipmentColumnName = "类型|供给方|编号|名称|规格|单位|数量|单价|费率(%)";
        public static string SingleFeeColumnName = "类型|编号|名称|单位|数量|单价";

        /// <summary>
        /// Output keeps the input row order. Both "一笔性费用" and "独立费" become single fees. Any other
        /// type, including "" when the type column is missing, raises one popup per row and adds
        /// nothing.
        /// </summary>
        public static List<QuantityBaseEntity> ConvertData(List<DataRow> rows, UserControlResourceManager uc)
        {
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();
            foreach (DataRow dr in rows)
            {
                QuantityBaseEntity qb = null;
                string type = GetData(dr, "类型");
                switch (type)
                {
                    case "定额":
                        qb = ConvertRation(dr, uc);
                        break;
                    case "主材":
                        qb = ConvertMaterial(dr);
                        break;
                    case "设备":
                        qb = ConvertEquipment(dr);
                        break;
                    case "一笔性费用":
                    case "独立费":
                        qb = ConvertSingleFee(dr);
                        break;
                    default:
                        PopMessage.PopupMessage("无法识别的类型:[" + type + "]");
                        break;
                }
                if (qb != null)
                {
                    list.Add(qb);
                }
            }

            return list;
        }

        #region 定额

        /// <summary>
        /// 构造定额资源数据
        /// </summary>
        private static QuantityBaseEntity ConvertRation(DataRow row, UserControlResourceManager uc)
        {
            // Check returns the first required column the table lacks, or "" when all are present.
            string name = Check(row, RationColumnName);
            if ("" != name)
            {
                PopMessage.PopupMessage("数据中缺少定额必要字段：[" + name + "] 该数据已经被忽略！");
                return null;
            }

            RationEntity ration = new RationEntity();
            ration.Code = GetData(row, "编号");
            ration.Name = GetData(row, "名称");
            ration.Unit = GetData(row, "单位");
            // The quantity is passed through ToDecimal and back to text, so Formula holds that
            // number's rendering rather than the raw cell text.
            ration.Formula = GetData(row, "数量").ToDecimal().ToString();
            ration.CatalogName = GetData(row, "项目划分");

            // The code cell may carry adjustment markers, such as "1-1-63 R*0.9". Only the parsed
            // bare code is used for the library lookup, and the rates come from the same parse.
            RationInfo rationInfo = GetRationInfo(ration.Code, ration.Name);

            ration.Code = rationInfo.code;
            ration.Name = rationInfo.name;
            ration.LaborRate = rationInfo.laborRate;
            ration.StuffRate = rationInfo.stuffRate;
            ration.MachineRate = rationInfo.machineRate;
            // The ration is tagged "调" when any rate differs from 1. For example, "1-1-63 R*0.9"
            // gives a labor rate of 0.9, so it is tagged.
            ration.RationTag = ration.LaborRate != 1 || ration.StuffRate != 1 || ration.MachineRate != 1 ? "调" : "";

            // A code missing from the current library rejects the whole row with a popup, even
            // though the cells passed Check.
            ResRationEntity resRation = uc.GetRationEntityByCode(ration.Code);
            if (resRation == null)
            {
                PopMessage.PopupMessage("定额编号：[" + ration.Code + "] 在当前库中不存在，此数据将被忽略！");
                return null;
            }

            ration.RationCode = resRation.Code;
            ration.LaborFee = resRation.LaborFee;
            ration.StuffFee = resRation.StuffFee;
            ration.MachineFee = resRation.MachineFee;
            ration.IsAdd = resRation.IsAdd;
            // Only items flagged IsCompute are copied, and each copy is linked back to this ration
            // so the parent is reachable from the item.
            foreach (ResRationLsm item in resRation.RcjList)
            {
                if (item.IsCompute)
                {
                    LSMEntity lsm = ChangeLSM(item);
                    lsm.RationParent = ration;
                    ration.LsmList.Add(lsm);
                }
            }

            foreach (ResRationAppendRate item in resRation.RationAppendRate)
            {
                RationAppendRateEntity rationAppendRateEntity = ChangeRationAppenRate(item);
                ration.AppendRate.Add(rationAppendRateEntity);
            }
            //步距
            if (resRation.RationSetp.Count > 0)
            {
                // Only the first step record is used. MergeLSM runs only from here, so a parsed
                // connected code is ignored on rations whose library entry has no step record.
                // MergeLSM's result is discarded.
                ration.StepEntity = ChangeRationStep(resRation.RationSetp[0]);
                MergeLSM(ration, rationInfo, uc);
            }
            return ration;
        }

        /// <summary>
        /// 合并含有步距的定额资源
        /// </summary>
        private static bool MergeLSM(RationEntity ration, RationInfo rationInfo, UserControlResourceManager uc)
        {
            // A step of 0 is the RationInfo default, meaning no "+code*step" part was parsed, so
            // nothing is merged and the code stays unchanged.
            if (rationInfo.step == 0)
            {
                return false;
            }
            // If the connected code is unknown, or the lookup returns something that is not a
            // ResRationEntity, the merge is skipped and the code is left without the "+" suffix.
            ResRationEntity resRation = uc.GetRationByCode(rationInfo.connectCode) as ResRationEntity;
            if (resRation == null)
            {
                return false;
            }
            // The code is rebuilt in the connected form. For example, "1-2-90" with connected
            // "1-2-89" and step 3 becomes "1-2-90+1-2-89*3".
            ration.Code = ration.Code + "+" + rationInfo.connectCode + "*" + rationInfo.step;

            foreach (ResRationLsm item in resRation.RcjList)
            {
                if (item.IsCompute)
                {
                    LSMEntity tempLSM = ChangeLSM(item);
                    // Items are matched by Code, and Find takes the first match. Base amount 2
                    // plus a connected amount of 0.5 at step 3 gives 3.5. An unmatched item is
                    // added with 0.5*3 = 1.5.
                    LSMEntity lsm = ration.LsmList.Find(obj => obj.Code == tempLSM.Code);
                    if (lsm != null)
                    {
                        lsm.Amount = lsm.Amount + tempLSM.Amount * rationInfo.step;
                    }
                    else
                    {
                        tempLSM.Amount = tempLSM.Amount * rationInfo.step;
                        ration.LsmList.Add(tempLSM);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 转换ResRationLsm数据
        /// </summary>
        public static LSMEntity ChangeLSM(ResRationLsm resLSM)
        {
            // Amount is taken from WasteCount and MarketPrice from Singleprice. IsCalculated
            // mirrors IsCompute, which is always true for the callers above.
            return new LSMEntity()
            {
                Name = resLSM.Name,
                Code = resLSM.Code,
                LsmType = resLSM.LsmType,
                Amount = resLSM.WasteCount,
                IsCalculated = resLSM.IsCompute,
                Editable = resLSM.Editable,
                MarketPrice = resLSM.Singleprice,
                Unit = resLSM.Unit,
            };
        }

        /// <summary>
        /// 转换ResRationStepEntity数据
        /// </summary>
        public static RationStepEntity ChangeRationStep(ResRationStepEntity resRationStep)
        {
            return new RationStepEntity
            {
                Radix = resRationStep.Radix,
                RalatRation = resRationStep.RalatRation,
                RationMultiplicat = resRationStep.RationMultiplicat,
                Remark = resRationStep.Remark,
                IsReduce = resRationStep.IsReduce,
            };
        }

        /// <summary>
        /// 转换ResRationAppendRate数据
        /// </summary>
        public static RationAppendRateEntity ChangeRationAppenRate(ResRationAppendRate resAppenRate)
        {
            RationAppendRateEntity rationAppend = new RationAppendRateEntity();
            rationAppend.Name = resAppenRate.Name;
            rationAppend.LabourModulus = resAppenRate.LabourModulus;
            rationAppend.StuffModulus = resAppenRate.MaterialModulus;
            rationAppend.MachineModulus = resAppenRate.MachineModulus;
            // The formula text is built from the moduli already copied above, so these assignments
            // must come before this call.
            rationAppend.Fourmal = resAppenRate.Name + Business.CalculateQuantity.QuantityEditCommon.GetAppendRateFourmal(rationAppend);
            return rationAppend;
        }

        #endregion

        #region 公共
        /// <summary>
        /// 一行数据中列的包含关系检查，成功返回""
        /// </summary>
        private static string Check(DataRow row, string checkString)
        {
            // Checking stops at the first absent name, so only one missing column is reported per
            // row.
            DataTable dt = row.Table;
            List<string> list = checkString.Split('|').ToList();
            foreach (string str in list)
            {
                if (!dt.Columns.Contains(str))
                {
                    return str;
                }
            }
            return "";
        }

        /// <summary>
        /// 获得本列数据，失败返回""
        /// </summary>
        private static string GetData(DataRow row, string column)
        {
            // Any exception during the lookup, such as an absent column, yields "". A missing
            // column and an empty cell therefore look the same to the converters.
            string value = "";
            try
            {
                value = row[column].ToString();
            }
            catch (Exception)
            { return value; }
            return value;
        }

        /// <summary>
        /// The defaults mean "unadjusted and not connected": rates of 1 leave the tag empty, and a
        /// step of 0 makes MergeLSM skip.
        /// </summary>
        public class RationInfo
        {
            public string code;
            public string name;
            public string connectCode = "";
            public decimal step = 0;
            public decimal laborRate = 1;
            public decimal stuffRate = 1;
            public decimal machineRate = 1;
        }

        #endregion

        #region 解析定额名称、调整系数、连接
        /// <summary>
        /// 解析定额名称、调整系数、连接
        /// </summary>
        private static RationInfo GetRationInfo(string code, string name)
        {
            // Parsing is split into two stages. The first stage removes the 调/换/参 markers and
            // reads explicit rates, given either as space-separated tokens or as a bracket. The
            // second stage splits the remaining code into a main code and an optional
            // "+connect*step[*factor]" part, or a "code*factor" part.
            RationInfo info = new RationInfo();
            info.code = code;
            info.name = name;
            if (code == null && code == "")
            {
                return info;
            }
            try
            {
                //去掉定额编号中的换、参标记
                code = code.Replace("调", "");
                code = code.Replace("换", "");
                code = code.Replace("参", "");

                //1-1-63*0.89*0.95(人*0.89,材*0.95)
                bool flag = false;
                string rationCode = code;
                // The space-separated form puts the code first, followed by tokens R/C/J*value,
                // matched case-insensitively. For example, "1-1-63 R*0.89 C*0.95" gives code
                // "1-1-63", labor 0.89 and material 0.95. The flag stops a later "*factor" from
                // overwriting these explicit rates.
                List<string> rations = code.ToString().Split(' ').ToList();
                if (rations.Count > 1)
                {
                    rationCode = rations[0];
                    flag = true;
                    for (int i = 1; i < rations.Count; i++)
                    {
                        string r = rations[i];
                        List<string> rs = r.Split('*').ToList();
                        // Tokens that do not contain exactly one '*' are ignored, and so are
                        // unknown prefixes. Those rates stay at 1.
                        if (rs.Count == 2)
                        {
                            if (0 == string.Compare(rs[0].Trim(), "R", true))
                            {
                                info.laborRate = rs[1].Trim().ToDecimal();
                            }
                            else if (0 == string.Compare(rs[0].Trim(), "C", true))
                            {
                                info.stuffRate = rs[1].Trim().ToDecimal();
                            }
                            else if (0 == string.Compare(rs[0].Trim(), "J", true))
                            {
                                info.machineRate = rs[1].Trim().ToDecimal();
                            }
                        }
                    }
                }
                else
                {
                    // The bracket form applies only when there is exactly one '('. For example,
                    // "1-1-63(人*0.89,材*0.95)" gives code "1-1-63", labor 0.89 and material 0.95.
                    List<string> tempList = code.ToString().Split('(').ToList();
                    if (tempList.Count == 2)
                    {
                        rationCode = tempList[0];
                        flag = true;
                        string tempStr = tempList[1];
                        if (tempList[1].Length > 0)
                        {
                            // The last character is dropped, on the expectation that it is the
                            // closing ')'.
                            tempStr = tempList[1].Substring(0, tempList[1].Length - 1);
                        }
                        List<string> rations1 = tempStr.Trim().Split(',').ToList();
                        foreach (string item in rations1)
                        {
                            string r = item;
                            List<string> rs = r.Split('*').ToList();
                            if (rs.Count == 2)
                            {
                                if (0 == string.Compare(rs[0].Trim(), "人", true))
                                {
                                    info.laborRate = rs[1].Trim().ToDecimal();
                                }
                                else if (0 == string.Compare(rs[0].Trim(), "材", true))
                                {
                                    info.stuffRate = rs[1].Trim().ToDecimal();
                                }
                                else if (0 == string.Compare(rs[0].Trim(), "机", true))
                                {
                                    info.machineRate = rs[1].Trim().ToDecimal();
                                }
                            }
                        }
                    }
                }
                // This parse result is then checked for a connection. The code is overwritten
                // again below when a '+' or a single '*' is found.
                info.code = rationCode;

                //1-2-90+1-2-89*3
                List<string> connect = rationCode.Split('+').ToList();
                // For example, "1-2-90+1-2-89*3" gives code "1-2-90", connect "1-2-89" and step 3.
                // A third part such as "*0.9" sets all three rates to 0.9, but only when no
                // explicit rates were given.
                if (connect.Count == 2)
                {
                    info.code = connect[0].Trim();
                    List<string> stepList = connect[1].Split('*').ToList();
                    if (stepList.Count >= 2)
                    {
                        info.connectCode = stepList[0].Trim();
                        info.step = stepList[1].Trim().ToDecimal();
                        if (stepList.Count == 3 && !flag)
                        {
                            info.laborRate = stepList[2].Trim().ToDecimal();
                            info.stuffRate = stepList[2].Trim().ToDecimal();
                            info.machineRate = stepList[2].Trim().ToDecimal();
                        }
                    }
                }
                else if (connect.Count == 1)
                {
                    // "1-1-63*0.9" gives code "1-1-63" with all three rates 0.9, unless explicit
                    // rates were set. Any other count of '*' leaves the untrimmed text as the
                    // code.
                    List<string> tempConnect = connect[0].Split('*').ToList();
                    if (tempConnect.Count == 2)
                    {
                        info.code = tempConnect[0].Trim();
                        if (!flag)
                        {
                            info.laborRate = tempConnect[1].Trim().ToDecimal();
                            info.stuffRate = tempConnect[1].Trim().ToDecimal();
                            info.machineRate = tempConnect[1].Trim().ToDecimal();
                        }
                    }
                    else
                    {
                        info.code = connect[0];
                    }

                }
            }
            catch (Exception) { }
            // An exception anywhere in parsing returns the info as far as it was filled. This can
            // be the raw code with default rates.
            return info;
        }
        #endregion

        #region 解析主材
        /// <summary>
        /// 使用主材Excel匹配数据
        /// </summary>
        private static QuantityBaseEntity ConvertMaterial(DataRow row)
        {
            // The material converter also requires the weight and transport-type columns, which
            // equipment does not.
            string name = Check(row, MaterialColumnName);
            if ("" != name)
            {
                PopMessage.PopupMessage("数据中缺少材料必要字段： [" + name + "] 该数据已经被忽略！");
                return null;
            }
            MaterialEntity material = new MaterialEntity();
            material.Name = GetData(row, "名称");
            material.Code = GetData(row, "编号");
            material.Provider = GetData(row, "供给方");
            // Any provider text containing "甲供" becomes "甲供". Everything else, including an empty
            // cell, becomes "乙供".
            if (material.Provider.Contains("甲供"))
            {
                material.Provider = "甲供";
            }
            else
            {
                material.Provider = "乙供";
            }
            material.CatalogName = GetData(row, "项目划分");
            material.Specification = GetData(row, "规格");
            material.Unit = GetData(row, "单位");
            material.Formula = GetData(row, "数量").ToDecimal().ToString();
            // For materials, the "费率(%)" cell is stored as the loss rate. The equipment converter
            // stores the same cell as its transport rate.
            material.UllageRate = GetData(row, "费率(%)").ToDecimal();
            material.MatMarketPrice = GetData(row, "单价").ToDecimal();
            material.Weight = GetData(row, "单重(kg)").ToDecimal();
            material.TransportType = GetData(row, "运输类型");

            return material;
        }

        #endregion

        #region 解析设备
        /// <summary>
        /// 使用设备Excel匹配数据
        /// </summary>
        private static QuantityBaseEntity ConvertEquipment(DataRow row)
        {
            string name = Check(row, EquipmentColumnName);
            if ("" != name)
            {
                PopMessage.PopupMessage("数据中缺少设备必要字段： [" + name + "] 该数据已经被忽略！");
                return null;
            }
            EquipmentEntity equipment = new EquipmentEntity();
            // The provider is normalized the same way as for materials.
            equipment.Provider = GetData(row, "供给方");
            if (equipment.Provider.Contains("甲供"))
            {
                equipment.Provider = "甲供";
            }
            else
            {
                equipment.Provider = "乙供";
            }
            equipment.CatalogName = GetData(row, "项目划分");
            equipment.Code = GetData(row, "编号");
            equipment.Name = GetData(row, "名称");
            equipment.Specification = GetData(row, "规格");
            equipment.Unit = GetData(row, "单位");
            equipment.Formula = GetData(row, "数量").ToDecimal().ToString();
            equipment.EquMarketPrice = GetData(row, "单价").ToDecimal();
            // The "费率(%)" cell is stored here as the equipment's transport mix rate.
            equipment.EquipmentTransportMixRate = GetData(row, "费率(%)").ToDecimal();

            return equipment;
        }
        #endregion

        #region 解析独立费
        /// <summary>
        /// 使用独立费Excel匹配数据
        /// </summary>
        private static QuantityBaseEntity ConvertSingleFee(DataRow row)
        {

            // Single fees need no provider, specification or rate columns. Only code, name, unit,
            // quantity and unit price are required.
            string name = Check(row, SingleFeeColumnName);
            if ("" != name)
            {
                PopMessage.PopupMessage("数据中缺少独立费必要字段： [" + name + "] 该数据已经被忽略！");
                return null;
            }
            SingleFeeEntity fee = new SingleFeeEntity();
            fee.Code = GetData(row, "编号");
            fee.Name = GetData(row, "名称");
            fee.Unit = GetData(row, "单位");
            fee.CatalogName = GetData(row, "项目划分");
            fee.Formula = GetData(row, "数量").ToDecimal().ToString();
            fee.SingleFee = GetData(row, "单价").ToDecimal();

            return fee;

        }

        #endregion
    }
}
