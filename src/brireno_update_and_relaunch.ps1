# Installs an update of the packaged app and starts it again.
# Run by releases.performInstallUpdate (PerformInstallUpdateRequestHandler) from beside the executable:
#   brireno_update_and_relaunch.ps1 <current family> <target family> <package path> <log file> <silent: true|false>
# Exits 0 only when every step succeeded.
param(
    [string]$CurrentFamily,
    [string]$TargetFamily,
    [string]$PackagePath,
    [string]$LogFile,
    [string]$Silent
)

$ErrorActionPreference = 'Stop'

function Write-Log([string]$Message) {
    Add-Content -Path $LogFile -Value "$(Get-Date -Format o) $Message"
}

try {
    $isMigration = $TargetFamily -ne $CurrentFamily
    Write-Log "Update started: current=$CurrentFamily target=$TargetFamily package=$PackagePath silent=$Silent"

    # The running app belongs to the current family; a same-family update replaces it in place.
    Write-Log "Installing $PackagePath"
    if ($isMigration) {
        Add-AppxPackage -Path $PackagePath
    } else {
        Add-AppxPackage -Path $PackagePath -ForceApplicationShutdown
    }
    Write-Log "Installed $PackagePath"

    $app = "shell:AppsFolder\$TargetFamily!Brireno"
    Write-Log "Starting $app"
    if ($Silent -eq 'true') {
        Start-Process $app -ArgumentList '--silent-restart'
    } else {
        Start-Process $app
    }
    Write-Log "Update finished"
    exit 0
} catch {
    Write-Log "Update failed: $_"
    exit 1
}
