/*
 * Adds two upload menu actions and the form's disposal to the partial form. Both actions first ask
 * the server for upload authorization and stop with a message if the reply carries an error. Local
 * upload runs a conversion dialog seeded with the exam, subject, backup folder and scanner
 * settings. When that dialog produced files, it uploads a JSON record of scan and machine details
 * and adds the count to totalImageCount. Backup upload copies matching backup JPG bytes into
 * twainFolder under .bmp names carrying the current user code, then deletes each source file.
 */
using MyOA.URIResource;
using SyviviaApplet.Common;
using System;
using System.IO;
using System.Windows.Forms;
using velmeVik;

namespace telteTra
{
    public partial class Form1 : Form, IMessageFilter, IAppletForm
    {
        #region 入口

        #region 菜单
        // 上传本地文件
        // 场景如下：
        // 1、扫描之后本地是没有文件或者没有全部保存完毕，选择“上传本地文件”可以生成图像和上传图像
        // 2、有些文件保存完毕之后没有及时生成图像和制作图像，选择“上传备份文件”功能可以把备份文件重新
        //   生成图像，之后可以通过“上传本地文件”来上传图像
        private void menuUploadLocal_Click(object sender, EventArgs e)
        {
            // The result is empty only when the server reply has no errormessage key, so any other
            // text aborts before the dialog opens.
            string message = CheckLoginStatus(panelConverting.Name);
            if (message.Length > 0)
            {
                MessageBox.Show(message, "Contoso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            CheckOtherUserScannedImages(2);

            // 准备扫描参数
            DateTime serverTime;
            // serverTime is the stored server time advanced by secondsElapsed, so the date folder
            // used below follows the server clock, not the local one.
            GetScannerSetting(out dpi, out side, out color, out serverTime);

            FileConvertingForm frm = new FileConvertingForm();
            frm.Examguid = examplanGuid;
            frm.Km = km;
            frm.Backupdir = backupFolder;
            frm.FileTag = fileTag;

            frm.Side = side;
            frm.DPI = dpi;
            frm.CColor = color;
            frm.DstFolder = examImageFolder;
            frm.ServerTime = serverTime;
            // ShowDialog blocks until the conversion form closes; FileCount, DPI, Side and
            // SrcFolder are read from it only afterwards.
            frm.ShowDialog();

            // With no converted files nothing is uploaded and totalImageCount stays unchanged.
            if (frm.FileCount == 0)
                return;

            JsonData jsonInfo = new JsonData(MyOA.URIResource.JsonType.JsonObject);
            jsonInfo["ru"] = tenantID;
            jsonInfo["examguid"] = examplanGuid;
            jsonInfo["km"] = km;
            jsonInfo["usercode"] = userCode;
            jsonInfo["screendpi"] = screendpi;
            jsonInfo["dpi"] = dpi;
            jsonInfo["side"] = side;
            jsonInfo["color"] = color;
            // The underscore keys hold the dialog's values after it closed, stored beside the dpi
            // and side that were passed in.
            jsonInfo["_dpi"] = frm.DPI;
            jsonInfo["_side"] = frm.Side;
            jsonInfo["srcfolder"] = frm.SrcFolder;
            jsonInfo["host"] = host.Replace("https://", "");
            jsonInfo["ip"] = ip.Trim();
            jsonInfo["cpu"] = cpu.Trim();
            jsonInfo["memory"] = gb;
            jsonInfo["os"] = os.Trim();
            jsonInfo["mac"] = mac.Trim();
            jsonInfo["version"] = SystemInfo.GetAppVersion();
            jsonInfo["filecount"] = frm.FileCount;

            // Example: bucket b, date 2021-03-05, tenant 7, exam g, km 3, user u gives
            // b/scanninginfo2021/ks/thirdpartimage/2021-03-05/7_g_3_u.json, so repeated runs on
            // one day for the same ids target the same path.
            string filePath = string.Format("{0}/scanninginfo2021/ks/thirdpartimage/{1}/{2}_{3}_{4}_{5}.json",
                bucket, serverTime.ToString("yyyy-MM-dd"), tenantID, examplanGuid, km, userCode);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(jsonInfo.ToJson());
            UploadBinaryData(filePath, bytes, "text/plain");

            totalImageCount += frm.FileCount;
            logger.Info($"	第三方扫描@This:{this.Handle.ToString("x8")}@图像数量@{frm.FileCount}");
        }

        // 扫描参数：本次扫描的DPI、版面、色彩和服务器当前时间
        private void GetScannerSetting(out int dpi, out int side, out int color, out DateTime serverTime)
        {
            dpi = this.dpi;
            side = this.side;
            color = this.color;
            serverTime = this.serverTime.AddSeconds(this.secondsElapsed);
        }

        // 登录检查：用登录凭据申请上传授权，空字符串表示凭据有效，否则为提示信息
        private string CheckLoginStatus(string name)
        {
            // An empty upload list is sent just to test the ticket against ossserver.
            JsonData data = OSSOperation.GetUploadAddress(new System.Collections.Generic.List<UploadUrlInput>(), ossserver, ticket);
            if (!data.inst_object.ContainsKey("errormessage"))
                return string.Empty;
            logger.Info($"	登录检查@This:{this.Handle.ToString("x8")}@{name}@{data["errormessage"]}");
            return $"您的帐号 {userCode} 登录检查出错=>{data["errormessage"]}，请重新登录网站，再启动扫描程序";
        }

        // 上传备份文件
        private void menuUploadBackup_Click(object sender, EventArgs e)
        {
            string message = CheckLoginStatus(panelConverting.Name);
            if (message.Length > 0)
            {
                MessageBox.Show(message, "Contoso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // 使用考试计划GUID命名备份文件夹
            string backupFolderPath = Path.Combine(backupFolder, examplanGuid);
            // Subfolders are searched too; a missing folder yields an empty array and leads to the
            // same message as an empty one.
            string[] files = Directory.Exists(backupFolderPath)
                ? Directory.GetFiles(backupFolderPath, "sn_" + km + "_*.jpg", SearchOption.AllDirectories)
                : new string[0];
            if (files.Length == 0)
            {
                MessageBox.Show("备份文件不存在，请选择“上传本地文件”功能！",
                    "Contoso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DialogResult dlgResult = MessageBox.Show(string.Format("备份文件数量为 {0}，确定上传备份文件吗？", files.Length),
                "Contoso", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dlgResult == DialogResult.Cancel)
                return;

            FormMessage formMsg = new FormMessage();
            formMsg.showMessage("正在把备份文件移到图像生成文件夹...");

            int cur = 1;
            foreach (string file in files)
            {
                // 考试类别_科目_用户码辅助码系统生成_二次扫描标记_序号.jpg，
                // 如果系统是二次扫描，二次扫描标记为2
                FileInfo fileInfo = new FileInfo(file);
                // Example: sn_3_u1_2_15_A splits into six parts, items[3] is 2 and items[4] is 15,
                // giving sn_3_<userCode>_2_15_A.bmp; the original items[2] is replaced by the
                // current userCode.
                var items = Path.GetFileNameWithoutExtension(fileInfo.Name).Split('_');
                // Names with fewer than five parts are left in the backup folder untouched.
                if (items.Length < 5)
                {
                    continue;
                }
                byte[] data = File.ReadAllBytes(file);
                // The _A or _B side suffix is carried into the new name; any other name gets no
                // suffix.
                if (file.EndsWith("_A.jpg", StringComparison.OrdinalIgnoreCase))
                {
                    var tiffFile1 =
                    Path.Combine(twainFolder, "sn_" + km + "_" + userCode + "_" + items[3] + "_" + items[4] + "_A.bmp");
                    File.WriteAllBytes(tiffFile1, data);
                }
                else if (file.EndsWith("_B.jpg", StringComparison.OrdinalIgnoreCase))
                {
                    var tiffFile2 =
                    Path.Combine(twainFolder, "sn_" + km + "_" + userCode + "_" + items[3] + "_" + items[4] + "_B.bmp");
                    File.WriteAllBytes(tiffFile2, data);
                }
                else
                {
                    var tiffFile =
                    Path.Combine(twainFolder, "sn_" + km + "_" + userCode + "_" + items[3] + "_" + items[4] + ".bmp");
                    File.WriteAllBytes(tiffFile, data);
                }
                // The source is deleted only after its bytes have been written.
                File.Delete(file);

                // cur advances only for moved files, while the total shown is every file found.
                formMsg.showMessage(string.Format("正在把备份文件移到图像生成文件夹...{0}/{1}...", cur++, files.Length));
            }

            formMsg.Close();

            // files.Length counts every file found, including any skipped for a short name.
            logger.Info($"	上传备份文件@This:{this.Handle.ToString("x8")}@图像数量@{files.Length}");
            MessageBox.Show("备份文件已全部移到图像生成文件夹，请等待图像生成和上传！",
                "Contoso", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #endregion

        /// <summary>
        /// Managed components are released only on explicit disposal, before the base form disposes
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
